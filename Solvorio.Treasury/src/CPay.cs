/*
 * Payment-side document on top of CRcvPay. It reports the "Pay" type code and a translated title,
 * and takes its subject name from the first pay subject item. It is never debited, and users may
 * confirm it only with the CONFIRM_PAY permission.
 */
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Treasury
{
    public class CPay : CRcvPay
    {
        public static string DOC_TYPE { get { return "Pay"; } }
        public override string DocType
        { get { return CPay.DOC_TYPE; } }

        public static string DOC_TYPE_TITLE { get { return "رسيد پرداخت".Translate(); } }
        public override string DocTypeTitle
        { get { return CPay.DOC_TYPE_TITLE; } }

        public override string SbjName
        {
            get {
                // This is null when PaySbjItems is null or empty.
                return this.PaySbjItems?.FirstOrDefault()?.SbjName;
            }
        }

        public override bool IsDebited
        {
            get { return false; }
        }

        public static bool USERT_ALLOW_CONFIRM()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_PAY");
        }

        public override bool UserAllowConfirm()
        {
            return USERT_ALLOW_CONFIRM();
        }

    }
}
