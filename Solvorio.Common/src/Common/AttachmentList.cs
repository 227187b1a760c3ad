// AttachmentList: the attachments of one owner (Attachment.List), stored under the owner's ID (ListID) in the
// attachments database; Save writes the added and changed ones and deletes the removed ones.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SqlServer;

namespace Solvorio.Common
{
    public class AttachmentList : Collection<Attachment>
    {
        private readonly List<int> removedIDs = new List<int>();

        /// <summary>
        /// The owner's ID.
        /// </summary>
        public int ID { get; set; }
        public int AttachmentCount => Count;

        public static AttachmentList New() => new AttachmentList();

        public static AttachmentList Load(int listId) => CalrenorOther.RunSync(() => LoadAsync(listId));

        /// <summary>
        /// The list's attachments without their data, which each reads when first asked.
        /// </summary>
        public static async Task<AttachmentList> LoadAsync(int listId)
        {
            var list = new AttachmentList { ID = listId };
            using (var cnn = new SqlConnection(HBFactory.Instance().ConnectionString(AttDatabase.Database)))
            {
                await cnn.OpenAsync();
                var cmd = new SqlCommand("Select ID, Name, FileExtension, ContentHash, ThumbData From Attachment Where ListID = @listId Order By ID", cnn);
                cmd.Parameters.AddWithValue("@listId", listId);
                using (var dr = await cmd.ExecuteReaderAsync())
                    while (await dr.ReadAsync())
                        list.Add(new Attachment
                        {
                            ID = dr.GetInt32(0),
                            Name = dr.IsDBNull(1) ? null : dr.GetString(1),
                            FileExtension = dr.IsDBNull(2) ? null : dr.GetString(2),
                            ContentHash = dr.IsDBNull(3) ? null : dr.GetString(3),
                            ThumbData = dr.IsDBNull(4) ? null : (byte[])dr.GetValue(4)
                        });
            }
            return list;
        }

        public static void Delete(int listId)
        {
            using (var cnn = new SqlConnection(HBFactory.Instance().ConnectionString(AttDatabase.Database)))
            {
                cnn.Open();
                var cmd = new SqlCommand("Delete From Attachment Where ListID = @listId", cnn);
                cmd.Parameters.AddWithValue("@listId", listId);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes the list's attachments and empties it.
        /// </summary>
        public void Delete()
        {
            Delete(ID);
            Items.Clear();
            removedIDs.Clear();
        }

        /// <summary>
        /// A new attachment of the list, already added to it.
        /// </summary>
        public Attachment NewAttachment()
        {
            var attachment = new Attachment();
            Add(attachment);
            return attachment;
        }

        public Attachment Get(string name) => this.FirstOrDefault(a => a.Name == name);

        protected override void InsertItem(int index, Attachment item)
        {
            if (Contains(item))
                return;
            item.List = this;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (this[index].ID != 0)
                removedIDs.Add(this[index].ID);
            base.RemoveItem(index);
        }

        /// <summary>
        /// Writes the list in one transaction of the attachments database.
        /// </summary>
        public void Save()
        {
            var cnn = AttDatabase.Cnn;
            cnn.Open();
            try
            {
                var trans = cnn.BeginTransaction();
                foreach (var id in removedIDs)
                {
                    var cmd = new SqlCommand("Delete From Attachment Where ID = @id", cnn, trans);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
                foreach (var attachment in this)
                {
                    attachment.List = this;
                    attachment.Save(trans);
                }
                trans.Commit();
                removedIDs.Clear();
            }
            finally
            {
                cnn.Close();
            }
        }
    }

    public partial class Attachment
    {
        /// <summary>
        /// The attachments database, as Attachment's own code names it.
        /// </summary>
        public class AttDatabase : Common.AttDatabase
        {
        }
    }
}
