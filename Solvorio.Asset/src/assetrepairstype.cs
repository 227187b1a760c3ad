/*
 * Declares a BindingSetType bound to CAssetRepair, with no added members.
 */
#region using

using Solvorio.Common;

#endregion
namespace Solvorio.Asset
{
	public class AssetRepairsType : BindingSetType<CAssetRepair> { }
}
