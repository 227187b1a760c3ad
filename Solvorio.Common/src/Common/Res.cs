// Text resources of Solvorio.Common: looks a text up through the resource manager.
using Solvorio.Resource;

namespace Solvorio.Common.Properties
{
    public static class Res
    {
        public static string Get(string key)
        {
            return ResourceMgr.Instance().GetString(key);
        }
    }
}
