/*
 * Declares wage document sub-types and title choices, each member carrying a Description attribute
 * for display.
 */
using Solvorio.Common;
using System.ComponentModel;

namespace Solvorio.Human
{
    /// <summary>
    /// None has an empty Description, so it displays as no text.
    /// </summary>
    public enum EWageDocSubSbType { [Description("")] None, [Description("پرسنل")] Employee, [Description("کارگاه بيمه")] WorkShop, [Description("شعبه ماليات")] TaxBranch }

    public enum EWageFishTitle { [Description("بدون عنوان")] None, [Description("نام سازمان")] OwnerName, [Description("نام کارگاه")] WorkShopName }
}
