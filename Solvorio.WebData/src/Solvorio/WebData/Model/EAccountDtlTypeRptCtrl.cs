/*
 * Detail dimensions a report can use, with None first so the default value 0 means no dimension.
 */
using System.ComponentModel;

namespace Solvorio.WebData.Model
{
    public enum EAccountDtlTypeRptCtrl
    {
        [Description("")]
        None,
        [Description("تفصيلي")]
        SubSb,
        [Description("محل")]
        Place,
        [Description("مركزهزينه")]
        Center,
        [Description("پروژه")]
        Project
    }
}
