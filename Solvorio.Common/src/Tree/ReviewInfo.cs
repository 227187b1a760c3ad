// ReviewInfo and ReviewDataInfo: the master list and detail lists of a review report over a tree.
using System;
using System.Collections.Generic;

namespace Solvorio.Tree
{
    /// <summary>
    /// Master lists the tree's rows; each of Details breaks a master row down by another tree.
    /// </summary>
    public class ReviewInfo
    {
        public ITreeFactory TreeFactory { get; set; }
        public ReviewDataInfo Master { get; } = new ReviewDataInfo();
        public List<ReviewDataInfo> Details { get; } = new List<ReviewDataInfo>();
    }

    /// <summary>
    /// One list of a review: BuildDicParam fills ParamDic from the side panel, and GetListAsync
    /// reads the rows with it.
    /// </summary>
    public class ReviewDataInfo
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public ITreeFactory TreeFactory { get; set; }

        /// <summary>
        /// The persistent types whose changes make the list stale.
        /// </summary>
        public Type[] CacheTypes { get; set; }

        /// <summary>
        /// Limits the master list to the nodes that match, with {0} as the node alias; null for all.
        /// </summary>
        public string RootNodeCondition { get; set; }

        public List<ReviewColumn> Columns { get; } = new List<ReviewColumn>();
        public Dictionary<string, object> ParamDic { get; } = new Dictionary<string, object>();
        public GetReviewDataDelegateAsync GetListAsync;
        public Action BuildDicParam;

        /// <summary>
        /// Drops the null entries that optional columns leave in Columns.
        /// </summary>
        public void ClearNullColumns() => Columns.RemoveAll(c => c == null);
    }
}
