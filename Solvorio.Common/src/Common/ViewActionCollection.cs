// ViewActionCollection: the commands a notification or view offers.
using System.Collections.ObjectModel;

namespace Solvorio.Common
{
    public class ViewActionCollection : Collection<ViewAction>
    {
    }
}
