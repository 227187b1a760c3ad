/*
 * Receipt-side document on top of CRcvPay, mirroring CPay. It reports the "Rcv" type code and a
 * translated title, and takes its subject name from the first receive subject item. It is always
 * debited, and users may confirm it only with the CONFIRM_RCV permission.
 */
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Resource;

namespace Solvorio.Treasury
{
    public class CRcv : CRcvPay
    {
        public static string DOC_TYPE { get { return "Rcv"; } }
        public override string DocType
        { get { return CRcv.DOC_TYPE; } }

        public static string DOC_TYPE_TITLE { get { return "رسيد دريافت".Translate(); } }
        public override string DocTypeTitle
        { get { return CRcv.DOC_TYPE_TITLE; } }

        public override string SbjName{
            get {
                return this.RcvSbjItems?.FirstOrDefault()?.SbjName;
            }
        }

        public override bool IsDebited{
            get{return true;}
        }


        public static bool USERT_ALLOW_CONFIRM()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_RCV");
        }

        public override bool UserAllowConfirm()
        {
            return USERT_ALLOW_CONFIRM();
        }


    }
}
