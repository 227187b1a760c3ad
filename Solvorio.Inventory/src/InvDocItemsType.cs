/*
 * Binding-set collection type for inventory document items, adding nothing.
 */
using Solvorio.Common;
using System.Collections.Concurrent;

namespace Solvorio.Inventory
{
	public class InvDocItemsType : BindingSetType<CInvDocItem>
	{
		public InvDocItemsType() : base() { }

	}

}
