using Solvorio.Common;
using System.Collections.Concurrent;
using static Solvorio.Inventory.CPeriodic.Types;
using Solvorio.Persistable;

namespace Solvorio.Inventory
{
	/// <summary>
	/// Binding set type for inventory document items.
	/// </summary>
	public class InvDocItemsType : BindingSetType<CInvDocItem>
	{
		public InvDocItemsType() : base() { }

	}

}
