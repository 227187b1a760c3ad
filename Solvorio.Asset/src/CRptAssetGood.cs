/*
 * An empty subclass of CAssetGood that adds no members and only declares a public parameterless
 * constructor.
 */
#region using

using NHibernate;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.AccessControl;
using NHibernate.Criterion;

#endregion


namespace Solvorio.Asset
{
    public class CRptAssetGood : CAssetGood
    {
        #region Constructor
        public CRptAssetGood() { }
        #endregion Constructor
    }


}
