using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Tree;
using Solvorio.Common;

namespace Solvorio.AccessControl
{
    public class CUserRoots
    {
        public ITreeFactory Factory { get; set; }
        public ITreeNode Default { get; set; }
        public List<ITreeNode> Roots { get; set; } = new List<ITreeNode>();

        public CAppUser User { get; set; }

        public string Name
        {
            get { return User.Name; } 
        }

        public string LoginName
        {
            get { return User.LoginName; } 
        }

        public string RootNames
        {
            get
            { 
                string str = Roots.Select(x=>x.Name).Distinct().Aggregate("", (c, n) => c + " , " + n);
                return str.Empty() ? "" : str.Substring(3); 
            }
        }

        public string RootIDs
        {
            get 
            { 
                string str = Roots.Select(x => x.ID).Distinct().Aggregate("", (c, n) => $"{c},{n}");
                return str.Empty() ? "" : str.Substring(1); 
            }
            set
            {
                Roots.Clear();
                if (value.Empty()) return;

                var ids = string.Join(",", value.Split(',').Select(v => v.Trim()).Where(v => int.TryParse(v, out _)));
                if (ids.Empty()) return;

                var rootNodes = Factory.GetTreeList("{0} in (" + ids + ")", true).Cast<ITreeNode>().ToList();
                if (rootNodes.Count > 0) Roots.AddRange(rootNodes);
            }
        }

        public string DefaultName
        {
            get 
            { 
                return Default != null ? Default.Name : "";  
            }
        }

        public string DefaultID
        {
            get{ return Default != null ? ((ITreeNode)Default).ID.ToString() : ""; }
            set
            {
                Default = null;
                if (value.Empty()) return;

                var l = Factory.GetLeafList("{0}=" + Convert.ToInt32(value).ToString(), true);
                if (l != null && l.Count > 0)
                    Default = l[0] as ITreeNode;
            }
        }
    }
}
