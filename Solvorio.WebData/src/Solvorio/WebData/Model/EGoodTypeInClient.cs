/*
 * Uses distinct bit values 1, 2 and 4; the default 0 names no member.
 */
using System.ComponentModel;

namespace Solvorio.WebData.Model
{
    public enum EGoodTypeInClient
    {
        [Description("انبار")]
        Inventory = 1,
        [Description("فروش")]
        Sale = 2,
        [Description("خريد")]
        Purchase = 4
        
    }
}
