/*
 * Extends the CSubSb account factory with a tree-list lookup that takes an untyped parameter.
 */
using Solvorio.Common;
using Solvorio.Tree;
using System.Collections.Generic;

namespace Solvorio.Kernel
{
    public interface ISubSbFactory : IAccountFactory<CSubSb>
	{
        IList<CSubSb> GetSubSbTreeListByParam(object xParam);
    }
}
