/*
 * Loads an exported JSON file back into the database in stages that are meant to run in order.
 * Preview reads the file and calls CheckDocs. Prepare first deletes documents from earlier imports
 * that start on or after the new start date. It then matches each exported record to a database
 * object in Objects, records disagreements in Conflicts, and turns generic journal documents into
 * journal objects. Save writes the new objects and records one ImportDataItem per saved object,
 * GenerateGenlds rebuilds ledger items, and Commit commits the session. The stages share Objects,
 * Conflicts, IgnoreList and ProgressStatus, and Prepare, Save and Commit return early when
 * ProgressStatus is not where they expect it.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Solvorio.Kernel
{
    public class ImportData : TransferObjects
    {
        /// <summary>
        /// Conflict resolution starts as Ask. The collections start empty, and Preview and Prepare
        /// clear them again.
        /// </summary>
        public ImportData()
        {
            ResolveMethod = EResolveConflictMethod.Ask;
            Objects = new Dictionary<string, CPersistable>();
            Conflicts = new Dictionary<string, ConflictData>();
            IgnoreList = new List<string>();
        }

        /// <summary>
        /// Always true, and the setter discards assignments.
        /// </summary>
        public override bool IsImport
        {
            get
            {
                return true;
            }
            set { }
        }

        public ExportData ExportData { get; set; }

        public IList PreviewList { get; set; }

        /// <summary>
        /// Keyed by "ClassName#ExportID". Holds, for each accepted exported record, the object to
        /// save: either loaded from the database or newly created by ConflictData.GetOrNew.
        /// </summary>
        public Dictionary<string, CPersistable> Objects { get; set; }

        /// <summary>
        /// Holds only the records whose ConflictData reported a conflict or a resolved object,
        /// under the same keys as Objects.
        /// </summary>
        public Dictionary<string, ConflictData> Conflicts { get; set; }

        public EResolveConflictMethod ResolveMethod { get; set; }

        /// <summary>
        /// Keys of exported records left out of the import. A later record whose string values name
        /// a key already in this list is left out as well, so skipping cascades in the order of
        /// ExportData.Data.
        /// </summary>
        public List<string> IgnoreList { get; set; }

        public DateTime ImportTime { get; set; }

        /// <summary>
        /// New generic documents dated on or before this are skipped. An empty value turns the
        /// check off.
        /// </summary>
        public string ClosingDate { get; set; }

        public bool InsertData { get; set; }

        /// <summary>
        /// Builds a new CJournal for a generic document by reflection, resolving CJournal,
        /// EJournalType and CJournalItem by assembly-qualified name and throwing if any cannot be
        /// loaded. The journal gets type Transfered and one item per GenLdItem, with the item
        /// fields copied one by one. When ttms is given, only the item with the highest credit
        /// carries the TTMS link.
        /// </summary>
        CPersistable createNewJournalFor(CGenericDoc gd, CTTMSBase ttms)
        {
            var journalType = Type.GetType("Solvorio.Book.CJournal, Solvorio.Book");
            if (journalType == null)
                throw new Exception($"Type Solvorio.Book.CJournal cannot be load");
            var journalTypeType = Type.GetType("Solvorio.Kernel.EJournalType, Solvorio.Kernel");
            if (journalTypeType == null)
                throw new Exception($"Type Solvorio.Kernel.EJournalType cannot be load");
            var journalItemType = Type.GetType("Solvorio.Book.CJournalItem, Solvorio.Book");
            if (journalItemType == null)
                throw new Exception($"Type Solvorio.Book.CJournalItem cannot be load");
            var journal = (CPersistable)journalType.GetConstructor(Type.EmptyTypes).Invoke(null);
            var journalDesc = TypeDescriptor.GetProperties(journal);

            journalDesc["GenericDoc"].SetValue(journal, gd);
            journalDesc["JournalType"].SetValue(journal, Enum.Parse(journalTypeType, "Transfered"));

            object journalItems = null;
            Type journalItemsType = journalDesc["Items"].PropertyType;
            if (journalItemsType.IsGenericType)
            {
                // Items must be a generic collection. A new BindingSet of its element type is
                // built to hold the items, e.g. an Items collection of CJournalItem gives a fresh
                // BindingSet<CJournalItem>.
                journalItems = typeof(BindingSet<>).MakeGenericType(new Type[] { journalItemsType.GetGenericArguments()[0] }).GetConstructor(Type.EmptyTypes).Invoke(null);

            }
            else
                throw new Exception($"Uknown collection type");

            // Among equal top credits, the first in GenLdItems wins because OrderByDescending is
            // stable. With no items this is null, and no item gets the TTMS link.
            var maxCreditLdItem = gd.GenLdItems.OrderByDescending(i => i.Credit).FirstOrDefault();

            foreach (var genLdItem in gd.GenLdItems)
            {
                var journalItem = (CPersistable)journalItemType.GetConstructor(Type.EmptyTypes).Invoke(null);
                var desc = TypeDescriptor.GetProperties(journalItem);

                desc["Journal"].SetValue(journalItem, journal);
                desc["ItemDate"].SetValue(journalItem, genLdItem.ItemDate);
                desc["Debit"].SetValue(journalItem, genLdItem.Debit);
                desc["Credit"].SetValue(journalItem, genLdItem.Credit);
                desc["Dsc"].SetValue(journalItem, genLdItem.Dsc);
                desc["Account"].SetValue(journalItem, genLdItem.Account);
                desc["SubSb"].SetValue(journalItem, genLdItem.SubSb);
                desc["Place"].SetValue(journalItem, genLdItem.Place);
                desc["Center"].SetValue(journalItem, genLdItem.Center);
                if (ttms != null && genLdItem == maxCreditLdItem)
                {
                    // The use type is the TTMS class name with its "CTTMS" prefix removed, parsed
                    // as an ETTMSJournalItemsUseType member. For example, a class named CTTMSFoo
                    // maps to Foo, and a name with no matching member makes Enum.Parse throw.
                    desc["TTMSUseType"].SetValue(journalItem, Enum.Parse(typeof(ETTMSJournalItemsUseType), ttms.GetType().Name.Substring("CTTMS".Length)));
                    desc["TTMS"].SetValue(journalItem, ttms);
                }
                // Add is looked up on the declared Items type, taking exactly the item type as its
                // parameter.
                journalItemsType.GetMethod("Add", new Type[] { journalItemType }).Invoke(journalItems, new object[] { journalItem });
            }

            journalDesc["Items"].SetValue(journal, journalItems); //sets Credit,Debit

            journal.GetType().GetMethod("CalculateAmount").Invoke(journal, null); //sets DocAmount

            return journal;
        }

        /// <summary>
        /// Reads and checks the file without touching the database. The log file is overwritten
        /// here, while the later stages append to it. A version mismatch only raises a warning and
        /// does not stop the stage.
        /// </summary>
        public void Preview()
        {
            Objects.Clear();
            Conflicts.Clear();
            IgnoreList.Clear();
            Log = new StringBuilder();
            Log.AppendLine("Solvorio Import Data Log file, Version: " + Version);
            Log.AppendLine("-----------------------------------------------------------------------");
            try
            {
                ProgressStatus = ETransferDataProgressStatus.LoadingPreview;
                // OnProgress returning false cancels the stage. The early return still runs the
                // finally block, which writes the log.
                if (!OnProgress(1, null, 100, 0, 100))
                    return;

                ExportData = JsonConvert.DeserializeObject<ExportData>(System.IO.File.ReadAllText(FileName));

                string programVersion = new ExportData().Version;
                // The versions are compared as strings, so "older" or "newer" follows string order
                // rather than numeric order.
                if (ExportData.Version != programVersion)
                    OnProgress(new ProgressEventArgs(ResourceMgr.Instance().GetString("فايل اطلاعات با نسخه ") + (ExportData.Version.CompareTo(programVersion) < 0 ? ResourceMgr.Instance().GetString("قديمي تر") : ResourceMgr.Instance().GetString("جديدتر")) + ResourceMgr.Instance().GetString(" نسبت به برنامه فعلي تهيه شده است"), EProgressType.Warning, true));

                CheckDocs();
                ProgressStatus = ETransferDataProgressStatus.Preview;
                OnProgress(1, null, 100, 0, 100);
            }
            finally
            {
                if (Log.Length > 0)
                    System.IO.File.WriteAllText(LogFileName, Log.ToString());
            }
        }

        /// <summary>
        /// Skips a generic document only when it is new, a closing date is set, its DocDate sorts
        /// on or before that date as a string, and the kernel has DocInfo for its DocType. Existing
        /// records are never skipped here.
        /// </summary>
        bool isIgnored(CPersistable obj)
        {
            if ((obj is CGenericDoc) &&
                !CalrenorOther.Empty(ClosingDate) && 
                (obj as CGenericDoc).DocDate.CompareTo(ClosingDate) <= 0 &&
                obj.IsNew &&
                CKernelMgr.Instance().GetDocInfo((obj as CGenericDoc).DocType) != null)
                return true;
            return false;
        }

        /// <summary>
        /// A string value containing "#" is treated as the key of another exported record. Returns
        /// true when that key was already put in IgnoreList.
        /// </summary>
        bool hasIgnored(IDictionary<string, object> data)
        {
            foreach (var entryData in data)
                if ((entryData.Value is string) && Convert.ToString(entryData.Value).Contains("#") && IgnoreList.Contains(Convert.ToString(entryData.Value)))
                    return true;
            return false;
        }

        /// <summary>
        /// Writes each conflict without an error as four rows of a semicolon-separated file: field
        /// names, source values with the exported ID, existing values with the destination ID, and
        /// resolved values with the resolved ID. The "sep=;" first line declares the separator for
        /// spreadsheet programs. Nothing is written when no such conflict exists, and a write
        /// failure becomes a warning instead of stopping the import.
        /// </summary>
        void exportConflicts()
        {
            var rows = new List<string>();
            var row = "sep=;";
            rows.Add(row);
            foreach (var i in Conflicts)
                if (!i.Value.HasError)
                {
                    // Splitting the key on '#' gives the class name in part 0 and the exported ID
                    // in part 1.
                    row = string.Format(@"""{0}"";;""ID""", i.Key.Split('#')[0]);
                    foreach (var field in i.Value.AllFields)
                        row += ";\"" + field + "\"";
                    rows.Add(row);
                    row = string.Format(@"""{0}"";""{1}"";""{2}""", i.Key.Split('#')[0], "مقدار مبدأ".Translate(), i.Key.Split('#')[1]);
                    foreach (string value in i.Value.SourceValues)
                        row += ";\"" + value + "\"";
                    rows.Add(row);
                    row = string.Format(@"""{0}"";""{1}"";""{2}""", i.Key.Split('#')[0], "مقدار موجود".Translate(), i.Value.DestID);
                    foreach (string value in i.Value.DestValues)
                        row += ";\"" + value + "\"";
                    rows.Add(row);
                    row = string.Format(@"""{0}"";""{1}"";""{2}""", i.Key.Split('#')[0], "مقدار اصلاحي".Translate(), i.Value.ResolvedID);
                    // Counts the three leading cells plus one per resolved value, so the padding
                    // gives every resolved row the same width. For example, five resolved values
                    // give actualFields 8 and 42 trailing semicolons.
                    int actualFields = 3;
                    foreach (string value in i.Value.ResolvedValues)
                    {
                        row += ";\"" + value + "\"";
                        actualFields++;
                    }
                    row += new String(';',50 - actualFields);
                    rows.Add(row);
                }
            if (rows.Count > 1)
            {
                try
                {
                    System.IO.File.WriteAllLines(ConflictsFileName, rows.ToArray(), Encoding.Default);
                }
                catch (Exception ex)
                {
                    OnProgress(new ProgressEventArgs(ex.Message, EProgressType.Warning, true));
                }
            }
        }

        /// <summary>
        /// Matches every exported record to a database object and fills Objects and Conflicts.
        /// Logging is suspended and the culture is temporarily English for the whole stage, and
        /// both are restored in finally.
        /// </summary>
        public void Prepare(DBSession dbs)
        {
            Solvorio.Common.Log.SuspendLogging();
            Objects.Clear();
            Conflicts.Clear();
            IgnoreList.Clear();
            Log = new StringBuilder();
            try
            {
                AppConfig.Instance().SetCultureToEnTemporary();
                // Returns at once while the status is still New.
                if (ProgressStatus == ETransferDataProgressStatus.New)
                    return;
                ProgressStatus = ETransferDataProgressStatus.DeletingOldDocs;
                int i = 0;
                if (!OnProgress(1, null, 100, 0, 100))
                    return;
                // Unless InsertData is set, the import replaces earlier ones. An earlier import
                // that starts before the new start date and ends on or after it aborts the stage
                // with an overlap error. Imports starting on or after the new start date are
                // deleted.
                if (!InsertData)
                {
                    var laterStartCnd = $"ii.TransferData.StartDate>='{ExportData.StartDate}'";
                    var overlapCnd = $"ii.TransferData.StartDate<'{ExportData.StartDate}' And ii.TransferData.EndDate>='{ExportData.StartDate}'";
                    if (dbs.GetList<int>($"Select ii.ID From ImportDataItem ii Where {overlapCnd} Order By ii.ID Desc").Count > 0)
                        throw new Exception("خطاي همپوشاني. تاريخ شروع انتقال جاري در ميان بازه زماني اطلاعات انتقالي موجود است");
                    var laterItems = dbs.GetList<ImportDataItem>($"Select ii From ImportDataItem ii Where {laterStartCnd} Order By ii.ID Desc");
                    if (laterItems.Count > 0)
                        OnProgress(new ProgressEventArgs(ResourceMgr.Instance().GetString("اطلاعات انتقالي موجود از تاريخ") + " " + ExportData.StartDate + " " + ResourceMgr.Instance().GetString("حذف خواهد شد"), EProgressType.Warning, true));
                    if (!OnProgress(5, null, 100, 0, 100))
                        return;
                    var importIds = new StringBuilder();
                    i = 0;
                    foreach (var laterItem in laterItems)
                    {
                        i++;
                        var className = laterItem.ClassName;
                        var importId = laterItem.ImportID;
                        // The assembly name is the full class name without its last segment, e.g.
                        // "Solvorio.Book.CJournal" resolves in assembly "Solvorio.Book".
                        Type importClassType = Type.GetType(Assembly.CreateQualifiedName(className.Substring(0, className.LastIndexOf('.')), className));
                        // An unknown class gives a null type, which IsAssignableFrom rejects, so
                        // that row is skipped. Only IFinDoc or CGenericDoc objects are deleted,
                        // along with their own import rows.
                        if (typeof(IFinDoc).IsAssignableFrom(importClassType) || typeof(CGenericDoc).IsAssignableFrom(importClassType))
                        {
                            if (!OnProgress(i, className + "#" + importId, laterItems.Count, 5, 35))
                                return;
                            dbs.Session.Delete($"From {className} o Where o.ID={importId}");
                            if (importIds.Length > 0)
                                importIds.Append(",");
                            importIds.Append(laterItem.ID);
                        }
                    }
                    // Removes the collected import rows in a single statement, after their
                    // documents have been deleted.
                    if (importIds.Length > 0)
                        dbs.Session.Delete($"From ImportDataItem i Where i.ID In ({importIds.ToString()})");
                }

                ProgressStatus = ETransferDataProgressStatus.Validating;
                i = 0;
                foreach (var iei in ExportData.Data)
                {
                    // Validation uses progress 35 to 90, after the deletion range of 5 to 35.
                    if (!OnProgress(i++, iei.Key, ExportData.Data.Count, 35, 90))
                        return;
                    if (hasIgnored(iei.Value))
                    {
                        IgnoreList.Add(iei.Key);
                        OnProgress(new ProgressEventArgs(iei.Key + " has been ignored", EProgressType.Warning));
                    }
                    else
                    {
                        // GetOrNew returns the existing database object for this key or a new one.
                        // The object is then either ignored, or added to Objects and, when there
                        // is a conflict or a resolved object, also added to Conflicts.
                        var conflict = new ConflictData(iei.Key, ExportData.Data, Objects, ResolveMethod);
                        var obj = conflict.GetOrNew(dbs);
                        if (isIgnored(obj))
                        {
                            IgnoreList.Add(iei.Key);
                            OnProgress(new ProgressEventArgs(iei.Key + " has been ignored", EProgressType.Warning));
                        }
                        else
                        {
                            Objects.Add(iei.Key, obj);
                            if (conflict.HasConflict || (conflict.ResolvedObject != null))
                            {
                                OnProgress(new ProgressEventArgs(conflict.Message + " " + iei.Key, conflict.HasError ? EProgressType.Error : EProgressType.Warning));
                                Conflicts.Add(iei.Key, conflict);
                            }
                        }
                    }
                }
                // Written here so the conflicts can be inspected before saving.
                exportConflicts();
                var journalFromGenericDocfMaps = new Dictionary<string, CPersistable>();
                i = 0;
                List<string> implicitGenLd = new List<string>();
                // Second pass, run once every accepted object is already in Objects. New objects
                // are initialised from their exported data, generic journal documents get a
                // CJournal, and ledger item records are queued for removal.
                foreach (KeyValuePair<string, CPersistable> entry in Objects)
                {
                    if (!OnProgress(i++, entry.Key, Objects.Count, 90, 100))
                        return;
                    var objv = entry.Value;
                    if (objv.IsNew)
                        objv.InitNew(entry.Key, ExportData.Data[entry.Key], Objects, dbs);
                    var objId = entry.Key.Split('#')[1];
                    // Applies only to a document whose ClassName is exactly CGenericDoc, whose
                    // DocType is "Journal" and which has no conflict. For an existing document,
                    // the stored CJournal with the same ID is loaded instead of building a new
                    // one.
                    if (objv is CGenericDoc && (objv as CGenericDoc).ClassName == typeof(CGenericDoc).ToString() && (objv as CGenericDoc).DocType=="Journal" && !Conflicts.ContainsKey(entry.Key))
                    {
                        (objv as CGenericDoc).ClassName = "Solvorio.Book.CJournal";
                        // Finds the TTMS object whose exported GenericDoc field equals this
                        // document's key. Only the first match is used, and no match gives null.
                        CTTMSBase ttms = Objects.FirstOrDefault(ee => ee.Value is CTTMSBase && ExportData.Data[ee.Key]["GenericDoc"].ToString() == entry.Key).Value as CTTMSBase;
                        CPersistable journal = objv.IsNew ? createNewJournalFor(objv as CGenericDoc, ttms) : (CPersistable)CPersistable.Get(dbs, Type.GetType("Solvorio.Book.CJournal, Solvorio.Book"), objv.ID, false);
                        if (journal == null)
                            throw new Exception("Invalid Journal for " + entry.Key);
                        // Keys the journal as "Solvorio.Book.CJournal#" plus the export ID, so
                        // Save records it under CJournal with the generic document's exported ID.
                        // The document's own GenLdItems are then cleared.
                        journalFromGenericDocfMaps.Add("Solvorio.Book.CJournal#" + objId, journal);
                        (objv as CGenericDoc).GenLdItems.Clear();
                    }
                    else if (objv is CGenLdItem)
                        implicitGenLd.Add(entry.Key);
                }
                // Added and removed only after the loop, because a Dictionary cannot be modified
                // while it is being enumerated.
                foreach (var map in journalFromGenericDocfMaps)
                    Objects.Add(map.Key, map.Value);
                // Ledger item entries are dropped so that Save does not save them, or record
                // ImportDataItems for them, on their own.
                foreach(var key in implicitGenLd)
                    Objects.Remove(key);
                ProgressStatus = ETransferDataProgressStatus.Prepared;
            }
            finally
            {
                Solvorio.Common.Log.ResumeLogging();
                AppConfig.Instance().ResetCultureToEnTemporary();
                if (Log.Length > 0)
                    System.IO.File.AppendAllText(LogFileName, Log.ToString());
            }

        }

        /// <summary>
        /// Runs only once Prepare has reached Prepared or later. Conflict resolutions are applied
        /// first, then the optional pre-update SQL runs, then every object that was new is saved
        /// and recorded. This import record is saved before its ImportDataItems, which reference it
        /// through TransferData.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            Solvorio.Common.Log.SuspendLogging();
            Log = new StringBuilder();
            try
            {
                if (ProgressStatus < ETransferDataProgressStatus.Prepared)
                    return;
                ProgressStatus = ETransferDataProgressStatus.Saving;
                exportConflicts(); //again, becuase exchanging records due to Prepared step

                foreach (var entry in Conflicts)
                    entry.Value.ApplyResolved();

                if (ExportData.PreUpdateSql != null)
                    dbs.Session.CreateSQLQuery(ExportData.PreUpdateSql).ExecuteUpdate();
                var idii = new List<ImportDataItem>();
                // IsNew is captured for every object before any save, so each decision uses the
                // state from before the loop. Index i - 1 keeps this list in step with the
                // enumeration order of Objects.
                var newDocs = new List<bool>();
                foreach (var entry in Objects)
                    newDocs.Add(entry.Value.IsNew);
                int i = 0;
                foreach (var entry in Objects)
                {
                    if (!OnProgress(i++, entry.Key, Objects.Count, 0, 85))
                        return;
                    if (newDocs[i - 1])
                    {
                        dbs.Save(entry.Value);
                        newDocs[i - 1] = false; //Implicit GenlInItems are saved by cascade
                        idii.Add(new ImportDataItem()
                        {
                            TransferData = this,
                            ClassName = Convert.ToString(entry.Key.Split('#')[0]),
                            ExportID = Convert.ToInt32(entry.Key.Split('#')[1]),
                            ImportID = entry.Value.ID
                        });
                    }
                }
                // Copies the export's range and filters onto this record. Prepare's overlap and
                // deletion checks read these dates on later imports.
                StartDate = ExportData.StartDate;
                EndDate = ExportData.EndDate;
                DocStatus = ExportData.DocStatus;
                DocKind = ExportData.DocKind;
                DocCndSql = ExportData.DocCndSql;
                ExportTime = ExportData.ExportTime;
                ImportTime = DateTime.Now;
                base.Save(dbs);
                if (!OnProgress(90, null, 100, 0, 100))
                    return;
                i = 0;
                foreach (var ii in idii)
                {
                    if (!OnProgress(i++, ii.ClassName + "#" + ii.ImportID, Objects.Count, 91, 95))
                        return;
                    ii.Save(dbs);
                }
                // Post-update SQL runs only when it is non-empty, while the pre-update SQL runs
                // whenever it is not null.
                if (!ExportData.PostUpdateSql.Empty())
                    dbs.Session.CreateSQLQuery(ExportData.PostUpdateSql).ExecuteUpdate();
                Solvorio.Common.Log.AddLog("ACCESSCONTROL", null, null, null, ("از تاريخ ".Translate()) + StartDate + " تا ".Translate() + EndDate, "خواندن اطلاعات از فايل".Translate(), ID, dbs);
            }
            finally
            {
                Solvorio.Common.Log.ResumeLogging();
                if (Log.Length > 0)
                    System.IO.File.AppendAllText(LogFileName, Log.ToString());
            }
        }

        /// <summary>
        /// Deletes the ledger items of every generic document this import saved, then regenerates
        /// them for each financial document in Objects that allows it and saves that document. An
        /// unbalanced document stops the loop with an error. Any failure is rethrown with the
        /// description of the last financial document reached, and cancellation returns false.
        /// </summary>
        public bool GenerateGenlds(ISession s)
        {
            ProgressStatus = ETransferDataProgressStatus.GeneratingGenlds;
            if (!OnProgress(1, null, 100, 0, 100))
                return false;
            IFinDoc findoc = null;
            try
            {
                // The subquery selects the database IDs this import recorded for CGenericDoc in
                // its ImportDataItem rows, so documents from other imports keep their ledger
                // items.
                s.Delete("From CGenLdItem gi Where gi.GenericDoc.ID In ((Select item.ImportID From ImportDataItem item Where item.TransferData.ID=" + ID.ToString() + " And item.ClassName='" + typeof(CGenericDoc)?.ToString() + "'))");
                var i = 0;
                foreach (var item in Objects)
                {
                    i++;
                    if (item.Value is IFinDoc && (item.Value as IFinDoc).AllowAutoGenerateGenLdItems())
                    {
                        // i advances for every object, so progress reflects the position in
                        // Objects even across skipped entries.
                        if (!OnProgress(i, item.Key, Objects.Count, 10, 95))
                            return false;
                        findoc = item.Value as IFinDoc;
                        findoc.GenerateGenLdItems(s);
                        if (!findoc.GenericDoc.ChkGenldItems(s))
                            throw new Exception("موازنه نيست".Translate());
                        s.SaveOrUpdate(findoc);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("ايجاد اسناد با خطا متوقف شد. ".Translate() + (findoc == null ? "" : findoc.DocDescription), ex);
            }
        }

        /// <summary>
        /// Commits the database session and reports success along with a query that lists the
        /// created documents. It does nothing while ProgressStatus is below Committed.
        /// </summary>
        public void Commit(DBSession dbs)
        {
            Log = new StringBuilder();
            try
            {
                if (ProgressStatus < ETransferDataProgressStatus.Committed)
                    return;
                ProgressStatus = ETransferDataProgressStatus.Committing;
                OnProgress(95, null, 100, 0, 100);
                dbs.Commit();
                OnProgress(99, null, 100, 0, 100);
                string s = null;
                ProgressStatus = ETransferDataProgressStatus.Done;
                OnProgress(100, null, 100, 0, 100);
                OnProgress(new ProgressEventArgs(ResourceMgr.Instance().GetString("عمليات با موفقيت انجام شد") + Environment.NewLine + s + Environment.NewLine + "كوئري اسناد ايجاد شده" +
                Environment.NewLine + "Select ImportID From TransferDataItem Where TransferDataID=" + ID.ToString() + " And ClassName='" +
                typeof(CGenericDoc)?.ToString() + "'",
                EProgressType.Information, true));
            }
            finally
            {
                if (Log.Length > 0)
                    System.IO.File.AppendAllText(LogFileName, Log.ToString());
            }
        }
    }
}
