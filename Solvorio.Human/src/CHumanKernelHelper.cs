using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;

namespace Solvorio.Human
{
    /// <summary>
    /// What the payroll formulas read of the accounts (remain, mremain, oldremain, accmremain): the balance of an
    /// account and its sub-accounts over the vouchers past draft, for a sub-ledger, a date range and a voucher kind.
    /// </summary>
    public class CHumanKernelHelper
    {
        public static CHumanKernelHelper Instance()
        {
            return new CHumanKernelHelper();
        }

        public double GetRemain(long xAccountCode, CSubSb xSubSb, string xStartDate, string xEndDate, EDocKind? xDocKind)
        {
            var account = CAccount.GetByCode(xAccountCode);
            if (account == null)
                throw new CException("حساب " + xAccountCode + " يافت نشد");
            var cond = Condition.Merge("g.GenericDoc.DocStatus > :draft", "g.Account.Path like :path",
                xSubSb == null ? "" : "g.SubSb.ID = :subSb",
                string.IsNullOrEmpty(xStartDate) ? "" : "g.ItemDate >= :startDate",
                string.IsNullOrEmpty(xEndDate) ? "" : "g.ItemDate <= :endDate",
                xDocKind == null ? "" : "g.GenericDoc.DocKind = :docKind");
            var res = CalrenorOther.RunWithDBISession(s =>
            {
                var q = s.CreateQuery("select sum(g.Debit), sum(g.Credit) from CGenLdItem g where " + cond)
                    .SetParameter("draft", EDocStatus.Draft).SetParameter("path", account.Path + "%");
                if (xSubSb != null)
                    q.SetParameter("subSb", xSubSb.ID);
                if (!string.IsNullOrEmpty(xStartDate))
                    q.SetParameter("startDate", xStartDate);
                if (!string.IsNullOrEmpty(xEndDate))
                    q.SetParameter("endDate", xEndDate);
                if (xDocKind != null)
                    q.SetParameter("docKind", xDocKind.Value);
                return q.List();
            });
            if (res.Count == 0)
                return 0;
            var row = (object[])res[0];
            return Convert.ToDouble(row[0] ?? 0.0) - Convert.ToDouble(row[1] ?? 0.0);
        }

        public double GetRemain(long xAccountCode, string xStartDate, string xEndDate, EDocKind? xDocKind)
        {
            return GetRemain(xAccountCode, null, xStartDate, xEndDate, xDocKind);
        }
    }
}
