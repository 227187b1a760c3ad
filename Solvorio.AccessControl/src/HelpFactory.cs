/*
 * Keeps the help tree as a flat list in a lazily created singleton. It inserts and removes nodes
 * in that list and moves the list to and from help.json under RemotePath through VirtualDrive.
 * Upload writes only IHelpNode's properties, using the resolver. Download swaps in the loaded list
 * when its task completes, then reassigns each ParentID so Parent links point into the new list.
 */
using Solvorio.Common;
using Solvorio.Tree;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Solvorio.AccessControl
{
    public class HelpFactory
    {
        private static HelpFactory instance;
        private List<HelpNode> treeList;

        public static HelpFactory Instance()
        {
            return instance ?? (instance = new HelpFactory());
        }
        public string RemotePath => "/solvorio/update/help/";
        public List<HelpNode> TreeList => treeList ?? (treeList = new List<HelpNode>());

        /// <summary>
        /// Targeting a leaf inserts beside it under its parent. The new page goes at the parent's
        /// position, ahead of it, or at index 0 when there is no parent or the parent is not in the
        /// list.
        /// </summary>
        public HelpNode AddNewNode(HelpNode node, bool leaf)
        {
            if (node?.IsLeaf ?? false) node = node.Parent;
            var page = new HelpNode { IsLeaf = leaf };
            page.Parent = node;
            // IDs are max plus one: with existing IDs 3 and 7 the new page gets 8; an empty list
            // gives 1.
            page.ID = (TreeList.Any() ? TreeList.Max(i => i.ID) : 0) + 1;

            // IndexOf returns -1 when FirstOrDefault finds nothing, which the next line maps to 0.
            var index = node == null ? 0 : TreeList.IndexOf(TreeList.FirstOrDefault(i => i.ID == node.ID));
            TreeList.Insert(index == -1 ? 0 : index, page);

            return page;
        }
        /// <summary>
        /// Returns the item that slides into the removed slot, or null when the removed node was
        /// first or last. With [A, B, C], removing B returns C.
        /// </summary>
        public HelpNode RemoveNode(HelpNode node)
        {
            if (node == null)
                return null;

            // Matching by ID lets a different instance carrying the same ID remove the stored one.
            node = TreeList.FirstOrDefault(i => i.ID == node.ID);
            if (node == null)
                return null;

            var index = TreeList.IndexOf(node);

            TreeList.Remove(node);

            if (index <= 0 || index >= TreeList.Count)
                return null;
            return TreeList[index];
        }

        public void Upload()
        {
            if (TreeList == null)
                return;

            // Null values are omitted and reference loops are skipped rather than raising an
            // error.
            var json = JsonConvert.SerializeObject(TreeList, new JsonSerializerSettings
            {
                Formatting = Formatting.None,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new WritablePropertiesOnlyResolver()
            });

            VirtualDrive.CreateUploadTask(Encoding.UTF8.GetBytes(json), $"{RemotePath}help.json", "Uploading...");
        }
        public AsyncTask Download()
        {
            // The list is replaced only when the task completes; a read or parse error is
            // swallowed and keeps the previous list.
            var fileName = System.IO.Path.GetTempFileName();

            var task = VirtualDrive.DownloadFile(fileName, "help.json", RemotePath, "Downloading...");

            task.Complete += (s, e) =>
            {
                try
                {
                    treeList = JsonConvert.DeserializeObject<List<HelpNode>>(System.IO.File.ReadAllText(fileName));

                    // Running the ParentID setter looks the parent up in TreeList, which already
                    // holds the new list, so every node resolves against a fully loaded list.
                    if (treeList != null)
                        foreach (var item in treeList)
                            item.ParentID = item.ParentID;
                }
                catch { }
            };

            task.StartAsync();
            return task;
        }
    }

    /// <summary>
    /// Property names come from IHelpNode's descriptors, and any other property on a serialized
    /// type is dropped.
    /// </summary>
    class WritablePropertiesOnlyResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> props = base.CreateProperties(type, memberSerialization);

            var names = TypeDescriptor.GetProperties(typeof(IHelpNode)).Cast<PropertyDescriptor>().Select(i => i.Name).ToArray();

            return props.Where(p => names.Contains(p.PropertyName)).ToList();
        }
    }
}
