/*
 * Keeps a static, process-wide stack of pending changes, each a ViewModel holding a name, a source
 * object and a destination object. Add pushes an entry, GetFromStackBySource pops the newest entry
 * matching name and source and returns its destination, and Clear empties the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Common
{
    public class UserPendingChange
    {
        public static List<ViewModel> changes = new List<ViewModel>();

        public static void Add(string xName, IBizObject srcObject, IBizObject dstObject)
        {
            changes.Add(new ViewModel
            {
                {"name", xName},
                {"srcObject", srcObject},
                {"dstObject", dstObject},
            });
        }

        /// <summary>
        /// A null srcObject matches any entry with the name. Otherwise an entry matches when it
        /// holds the same instance or, for a saved (not IsNew) source, a stored IBizObject with the
        /// same ID. The match is removed, so each change is returned once.
        /// </summary>
        public static IBizObject GetFromStackBySource(string xName, IPersistable srcObject)
        {
            if (changes?.Count == 0)
                return null;
            var po = changes.LastOrDefault(a =>
            {
                if (a.GetValue("name").Equals(xName))
                {
                    if (srcObject != null)
                    {
                        if (!ReferenceEquals(srcObject, a.GetValue("srcObject")))
                        {
                            if (!srcObject.IsNew)
                            {
                                if (a.GetValue("srcObject") is IBizObject p)
                                    return p.ID == srcObject.ID;
                            }

                            return false;
                        }
                    }

                    return true;
                }

                return false;
            });
            if (po != null)
            {
                changes.Remove(po);
                return (IBizObject)po.GetValue("dstObject");
            }
            return null;
        }

        public static void Clear()
        {
            if (changes?.Count > 0)
                changes.Clear();
        }
    }
}
