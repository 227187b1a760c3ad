using System;
using System.Collections.Generic;
using System.IO;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// The seasonal report as the web asks for it: each chosen chapter's rows, checked, exported to the Access file
        /// when asked and marked as reported (DoExport). With no confirmation callback, a chapter with errors goes into
        /// the file when its HasXInFile flag says so.
        /// </summary>
        public IEnumerable<object> RptTTMS(DBSession dbs, Func<string, bool> userConfirm, bool markReported, FileInfo accessFile,
            bool exportTTMS, ETTMSChapter[] chapters, bool isAggregateSmallAmounts, bool isAggregateByPerson,
            bool isNotAggregateLargeAmounts, string baseDirectory, bool hasSaleInFile, bool hasPurchaseInFile, bool hasRentInFile,
            bool hasImportInFile, bool hasExportInFile, bool hasContractInInFile, bool hasContractOutInFile, bool hasEstateInFile)
        {
            return DoExport(dbs, baseDirectory, exportTTMS, accessFile, chapters ?? new ETTMSChapter[0], isAggregateSmallAmounts,
                isAggregateByPerson, isNotAggregateLargeAmounts, userConfirm, hasSaleInFile, markReported, hasPurchaseInFile,
                hasExportInFile, hasImportInFile, hasEstateInFile, hasRentInFile, hasContractInInFile, hasContractOutInFile);
        }
    }
}
