// The inventory's link in the kernel's chain of business handlers
// (CInventoryMgr's static constructor puts it there when inventory is in use). No line of the repository shows an
// action the inventory answers itself, so every action goes on to the next handler.
using Solvorio.Common;

namespace Solvorio.Inventory
{
    public class InventoryBizHandler : CPersistableBizCustomizeHandler
    {
    }
}
