/*
 * SubSb through Project carry the same numbers, 1 to 4, as in EAccountDtlTypeRptCtrl; Account
 * takes 0 where that enum has None, and GenLD is 5.
 */
using System.Runtime.CompilerServices;

namespace Solvorio.WebData.Repositories
{
    public enum ERptReviewKernel
    {
        [System.ComponentModel.Description("معين")]
        Account,
        [System.ComponentModel.Description("تفصيلي")]
        SubSb,
        [System.ComponentModel.Description("محل")]
        Place,
        [System.ComponentModel.Description("مركزهزينه")]
        Center,
        [System.ComponentModel.Description("پروژه")]
        Project,
        [System.ComponentModel.Description("اسناد")]
        GenLD
    }
}
