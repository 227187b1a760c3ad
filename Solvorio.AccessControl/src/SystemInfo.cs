/*
 * Mutable name and title pair implementing ISystem.
 */
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public class SystemInfo : ISystem
    {
        private string name;
        private string title;

        public SystemInfo(string Name, string Title)
        {
            name = Name;
            title = Title;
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

    }
}
