using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    /// <summary>
    /// Must be implemented to return a custom report record collection. 
    /// </summary>
    public delegate Task<IList<ReviewRow>> GetReviewDataDelegateAsync(Dictionary<string, object> param);
}
