/*
 * Edits Stimulsoft report layouts from code: it fills existing text components with values, hides
 * them, and adds new text components into a named container. Containers are found by name through
 * a depth-first walk that starts at each page, and only AddTextBox places its text box inside the
 * container it finds; the SetTextBox overloads look text boxes up by name across the whole report.
 * AddTextBox maps a WinForms ContentAlignment onto separate vertical and horizontal alignments and
 * can attach a thousands-separator number format.
 */
using System;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using System.Drawing;

namespace Solvorio.Common
{
    public class CReportHelper2
    {
        public static StiText SetTextBox(StiReport xReport, string xBandName, string xTextBoxName, string xValue)
        {
            // The band only has to exist somewhere in the report; the text box itself is then
            // looked up report-wide, not inside that band.
            if (getBand(xReport, xBandName) == null)
                return null;
            StiText txt = (StiText)xReport.GetComponentByName(xTextBoxName);
            txt.Text = xValue;
            return txt;
        }
        public static StiText SetTextBox(StiReport xReport, string xTextBoxName, string xValue)
        {
            // A component found under this name that is not a StiText makes the cast throw; an
            // unknown name returns null and nothing is changed.
            StiText txt = (StiText)xReport.GetComponentByName(xTextBoxName);
            if (txt != null)
                txt.Text = xValue;
            return txt;
        }
        public static StiText AddTextBox(StiReport xReport, string xBandName, string xName, string xValue, double xX, double xY, double xWidth, double xHeight, ContentAlignment xTextAlign, bool xRightToLeft, string xStyleName, bool xHasThousandSeparator, bool xHasNegativePatern, Font xFont)
        {
            StiContainer band = getBand(xReport, xBandName);
            // An unknown container name returns null before any component is created.
            if (band == null)
                return null;
            StiText txt = new StiText();
            band.Components.Add(txt);
            txt.Name = xName;
            // A value without a dot is assigned to Text directly, and one that contains a dot is
            // written through Text.Value; a null value throws here, since IndexOf is called on it.
            if ((xValue).IndexOf(".") < 0)
                txt.Text = (xValue);
            else
                txt.Text.Value = (xValue);
            txt.Width = xWidth;
            txt.Height = xHeight;
            txt.Left = xX;
            txt.Top = xY;
            txt.CanShrink = true;
            txt.GrowToHeight = true;
            txt.CanGrow = true;
            // The two switches split one ContentAlignment into its row and its column; for
            // example, MiddleRight gives a centered vertical alignment and a right horizontal one.
            switch (xTextAlign)
            {
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomRight:
                    txt.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
                    break;
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleRight:
                    txt.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopRight:
                    txt.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Top;
                    break;
            }
            switch (xTextAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    txt.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    txt.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Left;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    txt.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
                    break;
            }
            txt.TextOptions.RightToLeft = xRightToLeft;
            if (xFont != null) txt.Font = xFont;
            // Either flag alone turns on the same format, which has a positive section, a negative
            // section with a minus sign, and a third section that shows zero as 0.
            if (xHasThousandSeparator || xHasNegativePatern)
            {
                // With this format 1234.567 shows as 1,234.57 and -0.5 as -.5, since '#' drops a
                // leading zero.
                StiCustomFormatService format = new StiCustomFormatService();
                format.StringFormat = "#,#.##;-#,#.##;0";
                txt.TextFormat = format;
            }
            return txt;
        }
        private static StiContainer getBand(StiReport xReport, string xBandName)
        {
            // Pages are tried in order, and a page whose own name matches is returned as the
            // container before its contents are searched; when names repeat, the first match found
            // wins.
            foreach (StiPage xParent in xReport.Pages)
            {
                if (xParent.Name == xBandName) return xParent;
                StiContainer u = getBand1(xParent, xBandName);
                if (u != null)
                    return u;
            }
            return null;
        }
        private static StiContainer getBand1(StiContainer xParent, string xBandName)
        {
            StiContainer u;
            // Only container components are examined and descended into; a container's own name is
            // tested before its children, so an outer container shadows a nested one with the same
            // name.
            foreach (StiComponent comp in xParent.Components)
            {

                if (comp is StiContainer)
                {
                    if (comp.Name == xBandName)
                    {
                        u = (StiContainer)comp;
                        return u;
                    }
                    StiContainer xTemp = getBand1((StiContainer)comp, xBandName);
                    if (xTemp != null)
                    {
                        u = xTemp;
                        return u;
                    }
                }
            }
            return null;
        }
        public static void SetTextBoxVisible(StiReport xReport, string xTextBoxName, bool xVisible)
        {

            StiText txt = (StiText)xReport.GetComponentByName(xTextBoxName);
            if (txt != null)
            {
                // Hiding works by collapsing the box to zero size; passing true changes nothing,
                // so a box hidden earlier keeps its zero size.
                if (!xVisible)
                {
                    txt.Width = 0;
                    txt.Height = 0;
                }
            }

        }

    }
}
