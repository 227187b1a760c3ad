/*
 * Tax report master and detail types are numbered from 1, so the default 0 names no member; only
 * the master type adds PaidRemain.
 */
using System.ComponentModel;

namespace Solvorio.WebData.Repositories
{
    public enum ERptTaxMasterType
    {
        [Description("Sale")]
        Sale = 1,
        [Description("Purchase")]
        Purchase = 2,
        [Description("PaidRemain")]
        PaidRemain=3
    }

    public enum ERptTaxDetailType
    {
        [Description("Sale")]
        Sale = 1,
        [Description("Purchase")]
        Purchase = 2
    }
}
