/*
 * Builds and prepares a Stimulsoft report for printing cheques from a CChqConfig, whose page and
 * layout settings it also exposes as pass-through properties. InitReport must run first: it
 * creates Report and sets the page field that SetPageSize, AddTextBox and SetTextBox write to. It
 * then registers assemblies and calls ConfigReport. ConfigReport picks the printer from the user's
 * setting or the global one and, for horizontal printing, turns the page and every component by a
 * quarter turn.
 */
using System.Drawing;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Print;

namespace Solvorio.Treasury
{
    public class CChqConfigPrintHelper
    {
        readonly CChqConfig cfg;
        /// <summary>
        /// Null until InitReport runs; every page-editing method depends on it.
        /// </summary>
        StiPage page;
        public CChqConfigPrintHelper(CChqConfig cfg)
        {
            this.cfg = cfg;
        }

        public double PageWidth
        {
            get { return cfg.PageWidth; }
            set { cfg.PageWidth = value; }
        }
        public double PageHeight
        {
            get { return cfg.PageHeight; }
            set { cfg.PageHeight = value; }
        }
        public string NameChqCfg
        {
            get { return cfg.NameChqCfg; }
            set { cfg.NameChqCfg = value; }
        }

        public string Template2
        {
            get { return cfg.Template2; }
            set { cfg.Template2 = value; }

        }

        public bool DstSeprate
        {
            get { return cfg.DstSeprate; }
            set { cfg.DstSeprate = value; }
        }

        public bool DstExist
        {
            get { return cfg.DstExist; }
            set { cfg.DstExist = value; }
        }

        public bool RcvNameExist
        {
            get { return cfg.RcvNameExist; }
            set { cfg.RcvNameExist = value; }
        }

        public StiReport Report { get; set; }
        public void InitReport()
        {
            Report = new StiReport();

            // A report comes from one of three sources. With neither template stored, a blank
            // landscape page with no margins is built at the configured size. With only the legacy
            // XmlValue, that value is converted. Otherwise Template2 is loaded as it is.
            if (CalrenorOther.Empty(cfg.Template2) && CalrenorOther.Empty(cfg.XmlValue))
            {

                Report.Pages.Add(new StiPage()
                {
                    Name = "page",
                    Margins = new StiMargins(0, 0, 0, 0),
                    Orientation = StiPageOrientation.Landscape
                });
                page = Report.Pages[0];
                SetPageSize(cfg.PageWidth,cfg.PageHeight);
            }
            else if (CalrenorOther.Empty(cfg.Template2) && !CalrenorOther.Empty(cfg.XmlValue)) // از روش قبلي به روش جديد تبديل شود؟
            {
                var helper = new StiReportSharpShooterHelper();
                Report = helper.Convert(cfg.XmlValue, true);
                Report.Pages[0].Orientation = StiPageOrientation.Portrait;
                // The converted layout is written back into Template2 and persisted, so later
                // calls take the loading branch instead of converting again.
                cfg.Template2 = Report.SaveToString();
                cfg.Save();
                page = Report.Pages[0];
            }
            else
            {
                Report.LoadFromString(cfg.Template2);
                page = Report.Pages[0];
            }

            // Runs after every branch, including the conversion branch that replaces the Report
            // created above.
            CReport2.RegisterAssemblies(Report);

            ConfigReport();
        }

        public void SetPageSize(double xWidth, double xHeight)
        {
            page.PageWidth = xWidth;
            page.PageHeight = xHeight;
        }
        public Font DefaultFont
        {
            // Creates a new Font on each read.
            get { return new Font("Badr", 12); }
        }
        public void AddTextBox(string xName, string xValue, double x, double y, double w, double h, float fontSize)
        {
            var f = new Font("Badr", fontSize);
            var textBox = new CTextCell2
            {
                Name = xName,
                Left = x,
                Top = y,
                Width = w,
                Height = h,
                Font = f
            };
            textBox.Text.Value = xValue;
            page.Components.Add(textBox);
        }

        public void SetTextBox(string xName, string xValue, bool setRightToLeft=false)
        {
            // Every StiText with exactly this name is updated, so duplicates all get the value and
            // an unknown name changes nothing.
            foreach (var textBox in page.Components.OfType<StiText>().Where(x=>x.Name.Equals(xName)))
            {
                if (setRightToLeft)
                {
                    textBox.HorAlignment = StiTextHorAlignment.Left;
                    // The property is set through reflection only when the component type has it;
                    // otherwise the null-conditional call skips it without error.
                    textBox.GetType().GetProperty("RightToLeft")?.SetValue(textBox,true);
                }
                textBox.Text.Value = xValue;
            }
        }

        public void ConfigReport()
        {
            string printDvcName = CTreasuryMgr.Instance().ChqPrinterForUser;
            var isHorizental = CTreasuryMgr.Instance().ChqPrintHorizentalForUser;
            // The per-user printer and orientation are used together; when the user has no
            // printer, both come from the global settings instead.
            if (CalrenorOther.Empty(printDvcName))
            {
                printDvcName = CTreasuryMgr.Instance().ChqPrinter;
                isHorizental = CTreasuryMgr.Instance().ChqPrintHorizental;
            }

            if (CalrenorOther.Empty(printDvcName))
            {
                throw new System.Exception("چاپگر چك نامشخص است".Translate());
            }

            try
            {
                Report.PrinterSettings = new StiPrinterSettings
                {
                    PrinterName = printDvcName
                };
                // The old width is kept because the page height is set from it only after all
                // components have been moved.
                var oldPageWidth = Report.Pages[0].Width;
                if (isHorizental)
                {
                    Report.Pages[0].Width = Report.Pages[0].Height;
                }

                foreach (StiComponent comp in Report.Pages[0].Components)
                {
                    if (isHorizental)
                    {
                        // Text angle grows by 270 modulo 360, so 0 becomes 270 and 90 becomes 0.
                        if (comp is StiText)
                            (comp as StiText).Angle = ((comp as StiText).Angle + 270) % 360;
                        // Width and height swap, the old left becomes the top, and the new left is
                        // measured back from the new page width. Example on a 200 by 100 page, now
                        // 100 wide: a box at left 20, top 10, 50 wide and 30 high becomes 30 wide
                        // and 50 high, at top 20 and left 100 - (10 + 30) = 60.
                        var w = comp.Width;
                        var h = comp.Height;
                        var t = comp.Top;
                        var le = comp.Left;
                        comp.Height = w;
                        comp.Width = h;
                        comp.Top = le;
                        comp.Left = Report.Pages[0].Width - (t + h);
                    }

                    // Growth, shrinking and shifting are turned off on every component, so printed
                    // fields keep the size and place set above.
                    comp.CanGrow = false;
                    comp.CanShrink = false;
                    comp.ShiftMode = StiShiftMode.OnlyInWidthOfComponent;
                }
                if (isHorizental)
                {
                    Report.Pages[0].Height = oldPageWidth;
                }


            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message.
                throw new System.Exception(ex.Message);
            }
        }

    }
}
