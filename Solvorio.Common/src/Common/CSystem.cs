/*
 * Pairs a system name with a display title. ExistType reports whether the NHibernate configuration
 * held by HBFactory has a class mapping for a full type name, so it is false for unmapped types.
 */
using NHibernate;
using NHibernate.Type;
using NHibernate.Criterion;
using Solvorio.Resource;
namespace Solvorio.Common
{
    // A class of CSystem
    public class CSystem : ISystem
    {
        private string name;
        private string title;
        public CSystem(string Name, string Title)
        {
            this.name = Name;
            this.title = Title;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        public static bool ExistType(string xFullTypeName)
        {
            return HBFactory.Instance().Config.GetClassMapping(xFullTypeName)!=null;
        }
    }
}
