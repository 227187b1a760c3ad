/*
 * Wraps one report group's header and footer bands together with the expressions that define and
 * title the group, and turns band visibility into a height test. Hiding sets a band's Height to 0,
 * and ShowHeader and ShowFooter read visibility back as Height > 0, so Header or Footer must be
 * assigned before either property is used.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Solvorio.Common
{
    public class CReportGroup2
    {
        private StiGroupHeaderBand header;
        private StiGroupFooterBand footer;
        private string groupExpression = null;
        private string titleExpression = null;

        public string TitleExpression
        {
            get { return titleExpression; }
            set { titleExpression = value; }
        }
        public StiGroupHeaderBand Header
        {
            get { return header; }
            set { header = value; }
        }
        public StiGroupFooterBand Footer
        {
            get { return footer; }
            set { footer = value; }
        }
        public bool ShowFooter
        {
            get
            {
                return this.Footer.Height > 0;
            }
            set
            {
                // Assigning true leaves Height as it is, so a band already at 0 stays hidden; only
                // false changes it.
                this.Footer.Height = (value) ? this.Footer.Height : 0;
            }
        }
        public bool ShowHeader
        {
            get
            {
                return this.Header.Height > 0;
            }
            set
            {
                this.Header.Height = (value) ? this.Header.Height : 0;
            }
        }
        public string GroupExpression
        {
            get
            {
                // A null expression reads back as an empty string, so callers never get null from
                // this property.
                if (groupExpression != null)
                    return groupExpression;
                else
                    return "";
            }
            set
            {
                groupExpression = value;
            }
        }
    }
}
