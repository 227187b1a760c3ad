/*
 * Each Description holds a dotted column expression such as Account.Code, not a display label as
 * in the neighbouring report enums.
 */
using System.ComponentModel;

namespace Solvorio.WebData.Model
{
    public enum EOrderByRptAccountTurning
    {
        [Description("genLdItem.ItemDate")]
        Date,
        [Description("Account.Code")]
        Account,
        [Description("SubSb.Code")]
        SubSb,
        [Description("Place.Code")]
        Place,
        [Description("Center.Code")]
        Center,
        [Description("Project.Code")]
        Project
    }
}
