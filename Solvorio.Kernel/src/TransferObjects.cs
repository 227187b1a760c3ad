/*
 * Extends the transfer job with journal document types, query texts for document and update steps,
 * and a check that each document class table and CGenericDoc match by ID.
 */
using System;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Tree;
using Newtonsoft.Json;

namespace Solvorio.Kernel
{
    public class TransferObjects : TransferData
    {
        public string[] JournalDocTypes { get; set; }

        public string DocCndSql { get; set; }

        public string ExtObjHql { get; set; }

        [JsonIgnore]
        public CPlace Place { get; set; }

        public string PreUpdateSql { get; set; }

        public string PostUpdateSql { get; set; }

        /// <summary>
        /// For each class name listed in CGenericDoc, compares that class's table with CGenericDoc
        /// in both directions and adds a translated message for each side that has unmatched IDs.
        /// Only names of letters, digits, '_' and '.' are used, since each name is joined into
        /// query text. A failing query adds its exception messages and the check goes on. All
        /// findings are reported in one Error progress event after the session closes.
        /// </summary>
        protected void CheckDocs()
        {
            var xDBS = new DBSession(false, true);
            var lstDocTypesStr = xDBS.GetList<string>("Select Distinct g.ClassName From CGenericDoc g");
            var xMsg = "";

            foreach (var xDocType in lstDocTypesStr.Where(c => !c.Empty() &&
                c.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.')))
            {
                try
                {
                    if (Convert.ToInt32(xDBS.GetFirstResult("Select count(d.ID) From " + xDocType +
                        " d Where d.ID Not In (Select g.ID From CGenericDoc g Where g.ClassName='" + xDocType + "')")) > 0)
                        xMsg += "رويدادهايي از نوع {0} جنريك داك متناظر ندارند".Translate(xDocType) + Environment.NewLine;
                }
                catch (Exception xE)
                {
                    xMsg += xE.Message + Environment.NewLine + xE.InnerException?.Message;
                }

                try
                {
                    // This query returns the first unmatched ID rather than a count;
                    // Convert.ToInt32 turns a null result into 0.
                    if (Convert.ToInt32(xDBS.GetFirstResult("Select g.ID From CGenericDoc g Where g.ClassName='" + xDocType +
                        "' And g.ID Not In (Select d.ID From " + xDocType + " d)")) > 0)
                        xMsg += "جنريك داكهايي از نوع {0} ورويداد متناظر ندارند".Translate(xDocType) + Environment.NewLine;
                }
                catch (Exception xE)
                {
                    xMsg += xE.Message + Environment.NewLine + xE.InnerException?.Message;
                }
                
            }
            xDBS.Close();
            if (xMsg != "")
                OnProgress(new ProgressEventArgs(xMsg, EProgressType.Error, true));
        }

    }

    public class TransferDocs : TransferData
    {

    }
}
