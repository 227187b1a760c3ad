/*
 * Finds customers who have invoices in a date range and whose national ID or economic code fails
 * validation, then lays them out as a report. RptInCompleteSSNData narrows the customers in the
 * database by invoice date, document kind and a caller condition, then runs the validation checks
 * in memory. RptInCompleteSSN uses that list unless one is handed in, and adds the ID and code
 * columns only for the checks that were requested.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Report;
using Solvorio.Tree;
using System.Drawing;
using Solvorio.Resource;
using Solvorio.Common;


namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {
        /// <summary>
        /// Returns the customers as IPerson objects. With both check flags false the filter below
        /// matches nothing, so the list is empty.
        /// </summary>
        public IList RptInCompleteSSNData(string xStartDocDate, string xEndDocDate, string xCustomerCnd, bool xControlSSN=false, bool xControlEconomicalCode=false, string xDocKindCnd = "")
        {
            // The subquery keeps a customer that has at least one CInvoice whose date is in the
            // range and whose row meets xDocKindCnd. The caller's customer condition is then
            // merged with it. {0} is left unformatted here and goes to GetBizList inside the
            // condition.
            var cnd = Condition.Merge(Condition.MakeIn("{0}", 
                @"Select s.Customer.ID From CInvoice s where " +
                Condition.Merge(
                    Condition.Make("s.GenericDoc.DocDate", xStartDocDate, xEndDocDate), xDocKindCnd, true)), xCustomerCnd, true);
            // The factory is cast to the tree interface to reach GetBizList. A customer is kept
            // when it fails any check that is enabled. For example, with only xControlSSN set, a
            // customer with a valid SSN but no economic code is dropped.
            var list = ((IEnumerable<IPerson>)((ITreeFactory<IPersonNode, IPersonLeaf, IPerson>)CPersonMgr.GetFactory<ICustomer>()).GetBizList(
                cnd, false)).Where(customer => (xControlSSN && !customer.ValidateSSN(false) || xControlEconomicalCode && !((ICustomer)customer).ValidateEconomyCode())).ToList();
            return list;


        }

        public CReport2 RptInCompleteSSN(string xStartDocDate, string xEndDocDate, string xCustomerCnd, 
            bool xControlSSN=false, 
            bool xControlEconomicalCode = false, string xDocKindCnd="", IList xData = null)
        {
            if (xData == null)
            {
                xData = RptInCompleteSSNData(xStartDocDate, xEndDocDate, xCustomerCnd, xControlSSN,
                    xControlEconomicalCode, xDocKindCnd);
            }
            // The title follows the flags: one title for both, one for SSN only, and otherwise the
            // economic-code title, which is also used when neither flag is set.
            var rpttitle = xControlSSN & xControlEconomicalCode
                ? "گزارش كد و شناسه ملي و كد اقتصادي ناقص".Translate()
                : xControlSSN ? "گزارش كد و شناسه ملي ناقص".Translate() : "گزارش  كد اقتصادي ناقص".Translate();
            var report = new CReport2()
            {
                Alignment = EAlignment.Remote,
                ReportTitle = rpttitle
            };
            report.ReportTitle += " " + "مشتريان".Translate();
            report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "نام مشتري".Translate(), 35, false, "Name",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "نوع".Translate(), 10, false, "PersonTypeTitle",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            // The SSN and economic-code columns appear only for the checks requested, so a report
            // over both checks shows both values side by side.
            if (xControlSSN)
            {
                report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "كد/شناسه ملي".Translate(), 25, false, "SSN",
                    ContentAlignment.TopRight, false, false, EAggType.AutoNumber);

            }
            if (xControlEconomicalCode)
            {
                report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "كد اقتصادي".Translate(), 25, false, "EconomicalCode",
                    ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            }
            report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "تلفن".Translate(), 30, false, "Tel",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);
            // Address is 25 wider when one check column is missing, which keeps the total at 200.
            // One check gives 35+10+25+30+100, and both checks give 35+10+25+25+30+75.
            report.AddColumn(Common.EReportCellType.MonetaryColumn, "", "نشاني".Translate(), 75 + ((xControlSSN & xControlEconomicalCode)?0:25), false, "Address",
                ContentAlignment.TopRight, false, false, EAggType.AutoNumber);

            
            
            
            // The columns bind by name to Name, PersonTypeTitle, SSN, EconomicalCode, Tel and
            // Address on the customer objects in xData.
            report.DataSource = xData;
            return report;

        }
    }
}
