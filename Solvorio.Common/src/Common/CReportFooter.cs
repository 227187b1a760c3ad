/*
 * Keeps report footer definitions in two places: database rows loaded through
 * CPersistable.GetList, and an in-memory registry filled by Register and grouped by subsystem. Get
 * and GetList look at stored footers first and then fill gaps from the registry. A stored footer
 * therefore overrides the registered default for the same report name. Footer items (caption,
 * placeholder key, property path) are kept in a separate static map keyed by report name, so they
 * are found by report name alone whatever the subsystem. GeneralFooterItems builds the standard
 * creator, confirmer and observer items for a data alias.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using Solvorio.Resource;

namespace Solvorio.Common
{
    // A class of CReportFooter
    public class CReportFooter : CPersistable
    {
        /// <summary>
        /// A new footer is placed at the end of the page and every signer group is set to NoPrint.
        /// Register overrides the location with its own parameter, which defaults to EndOfReport.
        /// </summary>
        public CReportFooter() {
            ReportFooterLocation = EReportFooterLocation.EndOfPage;
            CrItems = EDocFooterItems.NoPrint;
            QtyCfItems = EDocFooterItems.NoPrint;
            CfItems = EDocFooterItems.NoPrint;
            OsItems = EDocFooterItems.NoPrint;
        }
        //--------------------------------
        private static readonly Dictionary<string, IList<CReportFooter>>
            RegisterdFooterBySystem = new Dictionary<string, IList<CReportFooter>>();

        /// <summary>
        /// Registered footers live only in memory and are not saved here. Call this once per report
        /// name, because report names must be unique across all subsystems.
        /// </summary>
        public static void Register(string SubSystem, string ReportName, string Title, string Text = "--------", IList<FooterItem> FooterItems = null, string LargerText = ""
            ,EReportFooterLocation ReportFooterLocation = EReportFooterLocation.EndOfReport)
        {
            if (CalrenorOther.Empty(SubSystem))
                throw new Exception(CalrenorOther.Format("Invalid SubSystem for register ReportFooter. SubSystem = {0}, = {1} ", SubSystem, ReportName));
            if (CalrenorOther.Empty(ReportName))
                throw new Exception(CalrenorOther.Format("Invalid ReportName for register ReportFooter. SubSystem = {0}, = {1} ", SubSystem, ReportName));

            // The duplicate check searches every subsystem's list, not just this one. Registering
            // "R1" under two different subsystems therefore throws on the second call.
            if (RegisterdFooterBySystem.SelectMany(x => x.Value).Any(y => y.ReportName.Equals(ReportName)))
                throw new Exception(CalrenorOther.Format("Duplicated ReportName for register ReportFooter. SubSystem = {0}, = {1} ", SubSystem, ReportName));

            IList<CReportFooter> list;
            RegisterdFooterBySystem.TryGetValue(SubSystem, out list);
            // The list for a subsystem is created on its first registration and shared by later
            // ones.
            if (list is null)
            {
                RegisterdFooterBySystem[SubSystem] = list = new List<CReportFooter>();
            }

            CReportFooter reportFooter = new CReportFooter();
            reportFooter.SubSystem = SubSystem;
            reportFooter.ReportName = ReportName;
            reportFooter.Title = Title;
            // The footer name is a translated caption built from the title. Get and GetList later
            // match on this value, and OnValidate checks it.
            reportFooter.FooterName = Resource.CalrenorExtensionMethods.Translate("زيرنويس {0}",Title);
            reportFooter.Text = Text;
            reportFooter.LargerText = LargerText;
            reportFooter.ReportFooterLocation = ReportFooterLocation;
            // The footer items are stored under the report name, and a null argument becomes an
            // empty list. Because the duplicate check above runs first, this assignment never
            // replaces the items of another registered report.
            list.Add(reportFooter);
            //------------------------------------------------------------------------------------------
            RegisteredFooterItems[ReportName] = FooterItems ?? new List<FooterItem>();
        }

        //---------------------------------------
        private static  Dictionary<string, IList<FooterItem>> RegisteredFooterItems = new Dictionary<string, IList<FooterItem>>();

        /// <summary>
        /// Looks up the items by this footer's ReportName. A footer with no registered items, such
        /// as a stored row for an unregistered report, gets a new empty list instead of null.
        /// </summary>
        public IList<FooterItem> GetFooterItems()
        {
            IList<FooterItem> list;
            if (!RegisteredFooterItems.TryGetValue(this.ReportName, out list))
            {
                return new List<FooterItem>();

            }
            return list;
        }

        /// <summary>
        /// Same lookup as the instance version, for callers that have only the report name. A
        /// report name that is not in the map gives a new empty list.
        /// </summary>
        public static IList<FooterItem> GetFooterItems( string reportName)
        {
            IList<FooterItem> list;

            if (!RegisteredFooterItems.TryGetValue(reportName, out list))
            {
                return new List<FooterItem>();

            }
            return list;
          
        }

        /// <summary>
        /// Builds the standard signer items, each pairing a translated caption, a placeholder key
        /// and a property path. For alias "Doc" the creator item reads "Doc.CreatorName".
        /// </summary>
        public static IList<FooterItem> GeneralFooterItems(string alias)
           
        {
            var footerItems = new List<FooterItem>();
            // Any alias containing "InvDoc" gets four items with fixed paths, the extra one being
            // the quantity confirmer {QtyCf}. Here the creator, confirmer and observer are read
            // through InvDoc.GenericDoc, not through the alias itself.
            if (alias.Contains("InvDoc"))
            {
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("تهيه كننده"), "{Cr}", "InvDoc.GenericDoc.CreatorName"));
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("تاييد كننده مقداري"), "{QtyCf}", "InvDoc.QtyConfirmerName"));
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("تاييد كننده ريالي"), "{Cf}", "InvDoc.GenericDoc.ConfirmerName"));
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("رسيدگي كننده"), "{Os}", "InvDoc.GenericDoc.ObserverName"));
            }
            else
            {
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("تهيه كننده"), "{Cr}", alias + ".CreatorName"));
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("تاييد كننده"), "{Cf}", alias + ".ConfirmerName"));
                footerItems.Add(new FooterItem(Resource.CalrenorExtensionMethods.Translate("رسيدگي كننده"), "{Os}", alias + ".ObserverName"));

            }
            return footerItems;
        }

        /// <summary>
        /// When xFooterName is empty, the first matching footer is returned; otherwise the footer
        /// name must match too. The result is null when neither stored nor registered footers
        /// match.
        /// </summary>
        public static CReportFooter Get(string xReportName, string xFooterName = null)
        {
            if (CalrenorOther.Empty(xReportName))
                throw new Exception("Invalid ReportName");

			// Stored rows come ordered by ReportName and then ID, so among several matches the one
			// with the lowest ID wins. Rows with an empty FooterName are skipped.
			CReportFooter rp = CPersistable.GetList<CReportFooter>("order by {0}.ReportName, {0}.ID", true)
				.FirstOrDefault(x => (x.ReportName?.Equals(xReportName) ?? false)
				&& (CalrenorOther.Empty(xFooterName) || x.FooterName?.Equals(xFooterName) == true)
				&& !CalrenorOther.Empty(x.FooterName)
				);

			// The registry is only consulted when no stored footer matched.
			if (rp is null)
				rp = RegisterdFooterBySystem.SelectMany(x => x.Value).FirstOrDefault(x => (x.ReportName?.Equals(xReportName) ?? false)
				&& (CalrenorOther.Empty(xFooterName) || xFooterName.Equals(x.FooterName)));

			return rp;
        }
                
        /// <summary>
        /// An empty ReportName returns every footer of the subsystem. Otherwise the result is
        /// limited to that report.
        /// </summary>
        public static IList<CReportFooter> GetList(string SubSystem, string ReportName)
        {
            if (CalrenorOther.Empty(SubSystem))
                throw new Exception("Invalid SubSystem");

            var list = CPersistable.GetList<CReportFooter>("order by {0}.ReportName , {0}.FooterName, {0}.ID", true)
                        .Where(x => (x.SubSystem?.Equals(SubSystem) ?? false)
                        && (CalrenorOther.Empty(ReportName) || x.ReportName?.Equals(ReportName) == true))
                        .ToList();

            IList<CReportFooter> xlist;
            if (RegisterdFooterBySystem.TryGetValue(SubSystem, out xlist) && xlist != null && xlist.Any())
            {
                // A registered footer is added only when every stored footer has a non-null
                // ReportName different from its own. So a stored row for a report hides the
                // registered default, and an empty stored list lets all registered footers
                // through.
                foreach (var item in xlist.Where(x => list.All(y => y.ReportName != null && !y.ReportName.Equals(x.ReportName ?? "")))
                    .Where(x => CalrenorOther.Empty(ReportName) || x.ReportName?.Equals(ReportName) == true))
                {
                    list.Add(item);
                }
            }
            return list;
        }
        public static IList<CReportFooter> GetSubSystemReportFooters(string xSubSystem)
        {
            return CReportFooter.GetList(xSubSystem, null);
        }
        /// <summary>
        /// Reads the registry only, so reports known only from stored rows are not listed. A
        /// subsystem with no registrations gives an empty list.
        /// </summary>
        public static IList<TextValue> GetReportNameList( string SubSystem)
        {
            IList<CReportFooter> list;
            
            if (!RegisterdFooterBySystem.TryGetValue(SubSystem, out list))
            {
                return new List<TextValue>();

            }
            // Each entry pairs the display title with the report name used as the value.
            return list.Select(x => new TextValue(x.Title, x.ReportName)).ToList(); ;
        }

        /// <summary>
        /// Where the footer is printed. New instances default to EndOfPage, and registered ones to
        /// the value given to Register.
        /// </summary>
        public EReportFooterLocation ReportFooterLocation { get; set; }

        /// <summary>
        /// How each signer group prints. The Cr, QtyCf, Cf and Os prefixes match the placeholder
        /// keys used by GeneralFooterItems.
        /// </summary>
        public  EDocFooterItems CrItems { get; set; }

        public  EDocFooterItems QtyCfItems { get; set; }

        public  EDocFooterItems CfItems { get; set; }

        public  EDocFooterItems OsItems { get; set; }

        /// <summary>
        /// Alignment of each signer group, one per items setting above.
        /// </summary>
        public EAlignment CrItemsAlign { get; set; }
        
        public  EAlignment QtyCfItemsAlign { get; set; }
        
        public EAlignment CfItemsAlign { get; set; }

        public  EAlignment OsItemsAlign { get; set; }

        public string SubSystem
        {
            get;
            set;
        }

        public string ParentDocName
        {
            get;
            set;
        }

        

        public string ReportName
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string FooterName
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }
        public string LargerText
        {
            get;
            set;
        }

        /// <summary>
        /// Adds a validation error from ValidateExistByField on FooterName, scoped by a condition
        /// on this footer's ReportName. Other reports can reuse the same footer name.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            this.AddValidationException(ValidateExistByField(s, this, Resource.CalrenorExtensionMethods.Translate("عنوان"), "FooterName", isTran: true, isPubTran: false, isStat: true,
                Condition.Make("{0}.ReportName", this.ReportName))
                );
        }
        
    }
    //-----------------
    public class FooterItem
    {
        /// <summary>
        /// Title is the caption shown, Key is the placeholder such as "{Cr}", and Value is the
        /// property path the text is read from.
        /// </summary>
        public FooterItem(string Title, string Key, string Value)
        {
            this.Title = Title;
            this.Key = Key;
            this.Value = Value;
        }

        public string Title { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }
    }
}
