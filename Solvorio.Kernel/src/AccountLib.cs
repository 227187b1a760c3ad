/*
 * Formats account values for display: a bitwise document status becomes its EDocStatus
 * descriptions, and a zero account code becomes a single space instead of "0".
 */
using Solvorio.Common;
using Newtonsoft.Json;



using Solvorio.Report;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public static class AccountLib
    { 
        public static string GetFarsiBitwiseStatus(this int xBitwiseStatus)
        {
            return CalrenorOther.GetEnumDescriptions<EDocStatus>(xBitwiseStatus);
        }
        public static string GenAccountCodeText(long xCode)
        {
            if (xCode != 0)
            {
                return xCode.ToString();
            }
            else
            {
                return " ";
            }
        }

    }
}
