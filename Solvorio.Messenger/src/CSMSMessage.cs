/*
 * SMS message whose receiver and CC numbers are normalized into a single mobile-number form.
 */
using System;

namespace Solvorio.Messenger 
{
    public class CSMSMessage : CMessengerMessage 
    {

        /// <summary>
        /// Removes separators and prefixes a leading 9 with 0. For example, " 912-345 6789" becomes
        /// "9123456789", then "09123456789". Null is returned as null.
        /// </summary>
        public string NormalizeMobileNo(string mobileNo) 
        {
            if (mobileNo == null)
                return mobileNo;

            mobileNo = mobileNo.Replace(" ", "")
                .Replace("-", "")
                .Replace("_", "")
                .Replace(",", "")
                .Replace(".", "")
                .Replace("/", "")
                .Replace(@"\", "");
            if (mobileNo.StartsWith("9")) 
            {
                mobileNo = "0" + mobileNo;
            }
            return mobileNo;
        }

        public override string NormalizeReceiver
        {
            get
            {
                return this.NormalizeMobileNo(this.Receiver);
            }
        }

    }
}
