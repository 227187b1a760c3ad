/*
 * Exports accounting documents and the objects they depend on into an in-memory map of object
 * states, shows a per-document preview, records the transfer in the database and writes the whole
 * object to a JSON file. Preview does the gathering in stages: it builds a Param insert statement
 * for the importing side, then loads extra objects from ExtObjHql. Next it loads documents
 * matching GetCondition, then dependents found by HQL from ExportDepHqlAttribute or
 * RegisterDepHql, then tax-book rows, relabels journal documents and finally builds PreviewData
 * rows. During every LoadObjState call, OnObjStateLoading and OnObjStatePropLoading filter objects
 * by date and type and collect docIds. When IgnoreTreasury is set, impersonate also swaps bank
 * accounts for plain CSubSb copies. Save then checks reference order in Data and stores the
 * transfer record, and Commit writes the JSON file before committing the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NHibernate;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Report;
using Solvorio.Resource;
using NHibernate.Hql.Ast.ANTLR;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using NHibernate.SqlTypes;
using NHibernate.Type;

namespace Solvorio.Kernel
{
    public class ExportData : TransferObjects
    {
        /// <summary>
        /// Static registry shared by every instance, keyed by entity type. Each string is an HQL
        /// query with a {0} placeholder that Preview fills with the comma-joined IDs of the
        /// exported objects of that type.
        /// </summary>
        private static Dictionary<Type, List<string>> registeredDepHqlsDic = new Dictionary<Type, List<string>>();
        /// <summary>
        /// Registering the same type twice appends to the existing list, so both arrays are kept,
        /// including any duplicate queries.
        /// </summary>
        public static void RegisterDepHql(Type type, string[] hqls)
        {
            if (registeredDepHqlsDic.ContainsKey(type))
                registeredDepHqlsDic[type].AddRange(hqls);
            else
                registeredDepHqlsDic.Add(type, new List<string>(hqls));
        }
        public static void RegisterDepHql<T>(string[] hqls)
        {
            RegisterDepHql(typeof(T), hqls);
        }

        /// <summary>
        /// Keyed as "TypeName#ID", as Preview splits it on '#'. Each value is the property map of
        /// one loaded object. A string value may hold the key of another object, which is what Save
        /// checks.
        /// </summary>
        private IDictionary<string, IDictionary<string, object>> data;
        /// <summary>
        /// IDs of CGenericDoc objects accepted by OnObjStateLoading, kept in first-seen order
        /// without duplicates. They drive tax-book loading, journal relabeling and the preview
        /// query.
        /// </summary>
        private List<int> docIds;
        public IDictionary<string, IDictionary<string, object>> Data
        {
            get { return data; }
            set { data = value; }
        }
        /// <summary>
        /// Always false, because this transfer is an export; assignments are ignored.
        /// </summary>
        public override bool IsImport { get => false; set { } }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted query literal, e.g. O'Neil
        /// becomes O''Neil.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// The default alias "{0}" leaves a placeholder in the text for the caller to fill. The
        /// filter requires at least one ledger item and applies the date range plus the status and
        /// kind bitmasks.
        /// </summary>
        public string GetCondition(string alias = "{0}")
        {
            string cnd = Condition.Merge(
                "size(" + alias + ".GenLdItems)>0",
                Condition.Make(alias + ".DocDate", StartDate, EndDate),
                Condition.MakeBitMask<EDocStatus>(alias + ".DocStatus", DocStatus),
                Condition.MakeBitMask<EDocKind>(alias + ".DocKind", DocKind)
            );
            // DocCndSql has to return IDs in its first column. They are joined as a comma list
            // into an In clause. When the list is empty the condition matches no document.
            if (!DocCndSql.Empty())
            {
                StringBuilder sb = new StringBuilder();
                foreach (object[] rw in DBOpr.ExecuteQuery(DocCndSql))
                {
                    if (sb.Length > 0) sb.Append(',');
                    sb.Append(Convert.ToString(rw[0]));
                }
                cnd = Condition.Merge(cnd, sb.Length > 0 ? alias + ".ID In (" + sb + ")" : "1=0");
            }
            return cnd;
        }


        //******************************
        [JsonIgnore]
        public Dictionary<string, string> AllDocTypes { get; set; }
        [JsonIgnore]
        public Dictionary<EDocKind, string> DocKinds { get; set; }
        public bool IgnoreTreasury { get; set; //چشم بستن بر روي اسناد مربوط به بانک و صندوق
        }

        /// <summary>
        /// Rebuilds AllDocTypes (type code to title) and DocKinds from the database. Preview calls
        /// it before building rows so DocTypeTitle can be looked up.
        /// </summary>
        public void UpdateDocTypes(DBSession dbs)
        {
            AllDocTypes = new Dictionary<string, string>();
            DocKinds = new Dictionary<EDocKind, string>();
            var cond = Condition.Merge(
                Condition.Make("d.DocDate", EndDate.AddYear(-1), EndDate),
                "size(d.GenLdItems)>0"
            );
            // Distinct class name and type pairs, with empty values excluded in the query itself.
            var docTypeRows = dbs.Session.CreateQuery("Select Distinct d.ClassName, d.DocType From CGenericDoc d where isnull(d.ClassName,'')!='' and isnull(d.DocType,'')!=''").List<object[]>();
            if (docTypeRows.Any(t => t[0] == null || t[1] == null))
                throw new Exception("There are null values in GenericDoc.ClassName, GenericDoc.DocType");
            foreach (var rw in docTypeRows)
            {
                // For each pair, the newest document (highest ID) is used as a sample to build a
                // typed instance.
                CGenericDoc doc = (CGenericDoc)dbs.GetFirstResult(
                    "Select d From CGenericDoc d Where d.ClassName='" + SqlText(rw[0]) + "' And " + (rw[1] == null ? "d.DocType is Null" : "d.DocType='" + SqlText(rw[1]) + "' order by d.ID desc")
                );
                if (!AllDocTypes.ContainsKey(doc.DocType))
                {
                    string dt = Convert.ToString(rw[0]);
                    // The assembly name is taken as the namespace part of the class name, so
                    // "Solvorio.Kernel.CFoo" is loaded from assembly "Solvorio.Kernel".
                    var type = Type.GetType(dt + ", " + dt.Substring(0, dt.LastIndexOf('.')));
                    if (type == null) throw new Exception("Cannot Create type: " + dt);
                    object tmpDoc = Activator.CreateInstance(type);
                    if (!(tmpDoc is IFinDoc)) throw new Exception("Type: " + type + " is not IFinDoc");
                    string dtp = doc.DocType;
                    (tmpDoc as IFinDoc).GenericDoc = doc;
                    // If the typed wrapper reports no DocType or a different one, the sample
                    // belongs to a child document. The parent document then supplies both the
                    // typed instance and the generic document used for the title.
                    if (((IFinDoc)tmpDoc).DocType.Empty() || dtp != ((IFinDoc)tmpDoc).DocType)
                    {
                        doc.LoadParentDoc(dbs, true);
                        doc = ((IFinDoc)doc.ParentDoc).GenericDoc;
                        tmpDoc = doc.ParentDoc;
                    }
                    string title = ((IFinDoc)tmpDoc).DocTypeTitle;
                    // For secondary documents the title is cut just before the fixed marker word,
                    // keeping only the text in front of it.
                    if (doc.DocKind == EDocKind.Secondary && title != null && title.IndexOf("نوع") >= 0)
                    {
                        title = title.Substring(0, title.IndexOf("نوع"));
                    }
                    if (!AllDocTypes.ContainsKey(doc.DocType))
                    {
                        AllDocTypes.Add(((IFinDoc)tmpDoc).DocType, title);
                    }
                }
            }
            // One entry per distinct kind dated up to EndDate. Distinct keeps Add from meeting a
            // duplicate key. Primary gets one fixed label and every other kind gets the second.
            foreach (EDocKind kind in dbs.Session.CreateQuery(
                "Select Distinct d.DocKind From CGenericDoc d Where d.DocDate<='" + EndDate + "'"
            ).List<EDocKind>())
            {
                DocKinds.Add(kind, kind == EDocKind.Primary ? "يك" : "دو");
            }
        }
		/// <summary>
		/// Cancels an IFinDoc whose generic date is invalid or whose date is after EndDate, whose
		/// type is not selected in DocTypes, or whose type is a journal type. Journal documents are
		/// exported through their CGenericDoc instead. A CGenericDoc is cancelled for an invalid or
		/// late date or an unselected type; otherwise its ID is recorded once in docIds.
		/// </summary>
		protected void OnObjStateLoading(object obj, CPersistable.ObjStateLoadingArgs e)
        {
            if (obj is IFinDoc)
            {
                if (!(((IFinDoc)obj).GenericDoc?.DocDate).ValidDate() || ((IFinDoc)obj).DocDate?.CompareTo(EndDate) > 0 ||
                    !DocTypes.Contains(((IFinDoc)obj).DocType) ||
                    JournalDocTypes.Contains(((IFinDoc)obj).DocType)
                )
                    e.Cancel = true;
            }
            else if (obj is CGenericDoc)
            {
                if (!((CGenericDoc)obj).DocDate.ValidDate() || ((CGenericDoc)obj).DocDate?.CompareTo(EndDate) > 0 ||
                    !DocTypes.Contains(((CGenericDoc)obj).DocType)
                )
                    e.Cancel = true;
                else if (!docIds.Contains(((CGenericDoc)obj).ID))
                    docIds.Add(((CGenericDoc)obj).ID);
            }
        }
        /// <summary>
        /// With IgnoreTreasury set, a CBankAccount (matched by full type name) is replaced by a new
        /// CSubSb with the same ID. Only loaded properties that CSubSb also exposes are copied. The
        /// cast requires CBankAccount to be a CSubSb. Every other value, including null, is
        /// returned unchanged.
        /// </summary>
        private object impersonate(object src)
        {
            if (IgnoreTreasury && src != null && src.GetType().ToString() == "Solvorio.Kernel.CBankAccount")
            {
                CSubSb tmp = new CSubSb { ID = ((CSubSb)src).ID };
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(tmp);
                List<IType> types = new List<IType>();
                List<string> properties = new List<string>();List<object> states = new List<object>();
                foreach (var pp in ((CSubSb)src).LoadedProperties)
                {
                    if (props[pp] != null)
                    {
                        var state = ((CSubSb) src).GetLoadedState(pp);
                        props[pp].SetValue(tmp, state);
                        properties.Add(pp);states.Add(state);
                        types.Add(((CSubSb) src).GetLoadedType(pp));
                    }
                }
                // The three arrays are filled in the same loop, so index i of each describes the
                // same property.
                tmp.LoadedProperties = properties.ToArray();
                tmp.LoadedStates = states.ToArray();
                tmp.LoadedTypes = types.ToArray();
                return tmp;
            }
            return src;
        }
        /// <summary>
        /// For documents of an unselected type, every property is cancelled. Journal types load
        /// GenLdItems but not DocItems, and other types do the reverse. RefDoc is always skipped
        /// when IgnoreRefDocLoad is set. Otherwise it is skipped unless the referenced document has
        /// ledger items; for example, a null RefDoc gives null != true, which cancels it.
        /// </summary>
        protected void OnObjStatePropLoading(object obj, CPersistable.ObjStatePropertyLoadingArgs e)
        {
            if (obj is CGenericDoc)
            {
                if (!DocTypes.Contains(((CGenericDoc)obj).DocType))
                    e.Cancel = true;
                else
                    switch (e.Property.Name)
                    {
                        case "DocItems": e.Cancel = JournalDocTypes.Contains(((CGenericDoc)obj).DocType); break;
                        case "GenLdItems": e.Cancel = !JournalDocTypes.Contains(((CGenericDoc)obj).DocType); break;
                        case "RefDoc": e.Cancel = !IgnoreRefDocLoad && ((CGenericDoc)obj).RefDoc?.GenLdItems?.Any() != true || IgnoreRefDocLoad; break;
                    }
            }
            // Runs for every property value that reaches this callback, so bank account references
            // inside other objects are swapped too.
            e.Value = impersonate(e.Value);
        }
        public virtual void Preview()
        {
            CheckDocs();
            // Global logging is paused for the run and resumed in finally; messages go to this
            // object's Log and are written to LogFileName.
            Solvorio.Common.Log.SuspendLogging();
            Log = new StringBuilder();
            Log.AppendLine("Solvorio Export Data Log file, Version: " + Version);
            Log.AppendLine("-----------------------------------------------------------------------");
            try
            {
                // The culture switch lasts for the whole run and is undone in finally even if a
                // step throws.
                AppConfig.Instance().SetCultureToEnTemporary();
                DBSession dbs = new DBSession(false, true);
                // With FlushMode.Never, NHibernate does not flush changes made to loaded objects
                // while exporting.
                dbs.Session.FlushMode = FlushMode.Never;
                data = new Dictionary<string, IDictionary<string, object>>();
                Stack<string> roles = new Stack<string>();
                // One argument object is shared by every LoadObjState call. Its Data is the same
                // dictionary as data, so all loads accumulate there.
                CPersistable.LoadObjStateArgs ls = new CPersistable.LoadObjStateArgs
                {
                    Data = data,
                    TmpStk = roles,
                    Dbs = dbs,
                    LoadingCallback = OnObjStateLoading,
                    PropLoadingCallback = OnObjStatePropLoading,
                };
                docIds = new List<int>();

                ProgressStatus = ETransferDataProgressStatus.GeneratingSqls;
                // A false result from OnProgress stops Preview early; the finally block still
                // runs.
                if (!OnProgress(1, null, 100, 0, 100)) return;
                var lst = CPersistable.GetList<Param>(dbs, "");
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < lst.Count; i++)
                {
                    Param p = lst[i];
                    if (i > 0)
                        sb.Append(" Union ");
                    // Two params give "Select 'A' As PKey, 'x' As PValue Union Select 'B' As PKey,
                    // 'y' As PValue".
                    sb.Append("Select '" + SqlText(p.Key) + "' As PKey, '" + SqlText(p.Value) + "' As PValue");
                }
                if (sb.Length > 0)
                {
                    // On the importing side, a value matching an ExportID of the latest
                    // TransferData is replaced by its ImportID, and keys already in Param are
                    // skipped. With no params, PostUpdateSql stays empty.
                    sb.Insert(0, "Insert Into Param (PKey, PValue) Select PKey, Case When PValue In (Select cast (ExportID as nvarchar) From TransferDataItem Where TransferDataID=(Select Max(ID) From TransferData)) Then (Select Top 1 cast(ImportID as nvarchar) From TransferDataItem Where ExportID=PValue And TransferDataID=(Select Max(ID) From TransferData)) Else PValue End As PValue From (");
                    sb.Append(") pp Where pp.PKey Not In (Select PKey From Param)");
                }
                PostUpdateSql = sb.ToString();

                ProgressStatus = ETransferDataProgressStatus.LoadingObjects;
                if (!OnProgress(5, null, 100, 0, 100)) return;
                // Queries are separated by ';'; empty pieces are dropped.
                var extObjHqls = ExtObjHql.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                ArrayList objs = new ArrayList();
                foreach (string hql in extObjHqls)
                    objs.AddRange(dbs.GetList(hql));
                for (int i = 0; i < objs.Count; i++)
                {
                    CPersistable obj = (CPersistable)objs[i];
                    if (!OnProgress(i, obj.GetType() + "#" + obj.ID, objs.Count, 10, 20)) return;
                    // A failed load is reported as a non-fatal Store message, and the loop
                    // continues.
                    if (!obj.LoadObjState(ls, true, true))
                        OnProgress(new ProgressEventArgs(obj.GetType() + "#" + obj.ID + " has not been exported", EProgressType.Store, false));
                }

                // The placeholder from GetCondition stays in the text along with the Order By that
                // uses the same placeholder.
                var genericDocs = CPersistable.GetList<CGenericDoc>(dbs, GetCondition("{0}")+" Order By {0}.DocDate, {0}.DocNo");
                for (int i = 0; i < genericDocs.Count; i++)
                {
                    CGenericDoc gDoc = genericDocs[i];
                    if (!OnProgress(i, gDoc.ClassName + "#" + gDoc.ID, genericDocs.Count, 10, 85)) return;
                    if (DocTypes.Contains(gDoc.DocType))
                    {
                        // Journal documents are loaded as generic documents. Other selected types
                        // load their typed parent document instead.
                        if (JournalDocTypes.Contains(gDoc.DocType))
                        {
                            if (!gDoc.LoadObjState(ls, true, true))
                                OnProgress(new ProgressEventArgs(gDoc.GetType() + "#" + gDoc.ID + " has not been exported", EProgressType.Store, false));
                        }
                        else
                        {
                            gDoc.LoadParentDoc(dbs);
                            var parentDoc = (CPersistable)gDoc.ParentDoc;
                            if (!parentDoc.LoadObjState(ls, true, true))
                                OnProgress(new ProgressEventArgs(parentDoc.GetType() + "#" + parentDoc.ID + " has not been exported", EProgressType.Store, false));
                        }
                    }
                }

                ProgressStatus = ETransferDataProgressStatus.LoadingDependencies;
                if (!OnProgress(80, null, 100, 0, 100)) return;
                // Dependency queries come from ExportDepHqlAttribute on each exported type and are
                // recorded once per type name.
                var depHqlsDic = new Dictionary<string, List<string>>();
                foreach (KeyValuePair<string, IDictionary<string, object>> dt in data)
                {
                    var typeName = dt.Key.Split(new[] { '#' })[0];
                    // Types are resolved with the same namespace-as-assembly rule used in
                    // UpdateDocTypes.
                    ExportDepHqlAttribute attr = (ExportDepHqlAttribute)TypeDescriptor.GetAttributes(Type.GetType(Assembly.CreateQualifiedName(typeName.Substring(0, typeName.LastIndexOf('.')), typeName)))[typeof(ExportDepHqlAttribute)];
                    if (attr != null && !depHqlsDic.ContainsKey(typeName))
                    {
                        depHqlsDic.Add(typeName, new List<string>(attr.Hqls));
                    }
                }
                foreach (var kv in registeredDepHqlsDic)
                {
                    // Registered types are keyed by Type.ToString(), the full name, which matches
                    // the "TypeName" prefix of data keys.
                    if (depHqlsDic.ContainsKey(kv.Key.ToString()))
                        depHqlsDic[kv.Key.ToString()].AddRange(kv.Value);
                    else
                        depHqlsDic.Add(kv.Key.ToString(), kv.Value);
                }
                // Groups exported IDs by type. For example, keys "X#5" and "X#9" give {"X":
                // ["5","9"]}, and {0} then becomes "5,9".
                var objIDs = new Dictionary<string, List<string>>();
                foreach (KeyValuePair<string, IDictionary<string, object>> dt in data)
                {
                    var typeName = dt.Key.Split(new[] { '#' })[0];
                    if (depHqlsDic.ContainsKey(typeName))
                    {
                        if (!objIDs.ContainsKey(typeName)) objIDs.Add(typeName, new List<string>());
                        objIDs[typeName].Add(dt.Key.Split(new[] { '#' })[1]);
                    }
                }
                foreach (KeyValuePair<string, List<string>> d in depHqlsDic)
                {
                    objs = new ArrayList();
                    foreach (string hql in d.Value)
                        if (objIDs.ContainsKey(d.Key))
                            objs.AddRange(dbs.GetList(string.Format(hql, string.Join(",", objIDs[d.Key].ToArray()))));
                    for (int i = 0; i < objs.Count; i++)
                    {
                        CPersistable obj = (CPersistable)objs[i];
                        if (!OnProgress(i, obj.GetType() + "#" + obj.ID, objs.Count, 86, 92)) return;
                        // Dependents pass through impersonate before loading, so bank accounts
                        // here are swapped as well.
                        if (!((CPersistable)impersonate(obj)).LoadObjState(ls, true, true))
                            OnProgress(new ProgressEventArgs(obj.GetType() + "#" + obj.ID + " has not been exported", EProgressType.Store, false));
                    }
                }
                // Runs only when journal types are selected and at least one document was
                // collected.
                if (JournalDocTypes.Length > 0 && docIds.Count > 0)
                {
                    if (AppConfig.Instance().UseTaxBook == true)
                    {
                        // IDs are sent in groups of 200 to keep the In list short. For 450 ids the
                        // loop runs i = 0, 1, 2, taking 200, 200 and 50. For exactly 400 it runs
                        // i = 0, 1 only.
                        for (int i = 0; i * 200 < docIds.Count; i++)
                        {
                            var idss = docIds.Skip(i * 200).Take(200);
                            foreach (CPersistable obj in dbs.GetList("Select t From CTTMSBase t Where t.GenericDoc.ID In (" + String.Join(",", idss) + ")"))
                            {
                                obj.LoadObjState(ls, true, true);
                            }
                        }
                    }
                    // Each journal document in Data is relabeled as a plain "Journal" CGenericDoc.
                    // Its comments are prefixed with the type and kind title, and Primary is
                    // assumed when DocKind is absent.
                    foreach (var docId in docIds)
                    {
                        var dt = Data[typeof(CGenericDoc)?.ToString() + "#" + docId];
                        string dType = dt.ContainsKey("DocType") ? Convert.ToString(dt["DocType"]) : null;
                        if (JournalDocTypes.Contains(dType))
                        {
                            EDocKind dKind = dt.ContainsKey("DocKind") ? (EDocKind)Enum.Parse(typeof(EDocKind), Convert.ToString(dt["DocKind"])) : EDocKind.Primary;
                            string comments = dt.ContainsKey("Comments") ? Convert.ToString(dt["Comments"]) : "";
                            dt["ClassName"] = typeof(CGenericDoc).ToString();
                            dt["Comments"] = CKernelMgr.Instance().GetDocTypeKindTitle(dType, dKind) + " " + comments;
                            dt["DocType"] = "Journal";
                        }
                    }
                }
                ProgressStatus = ETransferDataProgressStatus.LoadingPreview;
                if (!OnProgress(95, null, 100, 0, 100)) return;
                this.PreviewData = new ArrayList();
                // AllDocTypes must be filled before the rows below look up titles.
                UpdateDocTypes(dbs);
                if (docIds.Count > 0)
                {
                    // A "##" table is a SQL Server global temporary table; the GUID keeps each
                    // run's name unique. IDs are inserted one per statement and read back in the
                    // In subquery.
                    string tbl = "##docids_" + Guid.NewGuid().ToString("N");
                    dbs.Session.CreateSQLQuery("create table " + tbl + "(ID int)").ExecuteUpdate();
                    string q = "select ID from " + tbl;
                    docIds.ForEach(id =>
                    {
                        dbs.Session.CreateSQLQuery($"insert into {tbl} values ({id})").ExecuteUpdate();
                    });
                    // One row per document, with credit and debit summed over its ledger items.
                    // The left join keeps documents that have no items.
                    foreach (object[] d in dbs.Session.CreateSQLQuery(@"select 
                            g.ID, g.DocDate, g.DocNo, g.DocStatus, g.Comments, g.ClassName, g.DocType, g.DocKind,  
                            sum(i.Credit), sum(i.Debit) 
                            from GenericDoc g 
                            left join GenldItem i on g.id = i.DocID
                            where g.ID in (" + q + @") 
                            Group By g.ID, g.DocDate, g.DocNo, g.DocStatus, g.Comments, g.ClassName, g.DocType, g.DocKind
                            Order By g.DocDate, g.DocNo
                            ").List<object[]>())
                    {
                        var credit = Convert.ToDouble(d[8]);
                        var debit = Convert.ToDouble(d[9]);
                        PreviewData.Add(new ViewModel
                        {
                            { "ID", Convert.ToInt32(d[0]) },
                            { "DocDate", Convert.ToString(d[1]) },
                            { "DocNo", Convert.ToInt32(d[2]) },
                            { "DocStatusTitle", Convert.ToInt32(d[3]).GetEnumDescription<EDocStatus>() },
                            { "Comments", Convert.ToString(d[4]) },
                            { "DocType", Convert.ToString(d[6]) },
                            { "DocTypeTitle", (AllDocTypes.ContainsKey(Convert.ToString(d[6])) ? AllDocTypes[Convert.ToString(d[6])] : "نامشخص") },
                            { "DocKind", d[7] },
                            { "DocKindTitle", d[7].GetEnumDescription<EDocKind>() },
                            { "CreditAmount", credit },
                            { "DebitAmount", debit },
                        });
                    }
                    dbs.Session.CreateSQLQuery("drop table " + tbl).ExecuteUpdate();
                }
                dbs.Close();

                ProgressStatus = ETransferDataProgressStatus.Preview;
                OnProgress(100, null, 100, 0, 100);
            }
            finally
            {
                Solvorio.Common.Log.ResumeLogging();
                AppConfig.Instance().ResetCultureToEnTemporary();
                // Preview overwrites the log file, while Save and Commit append to it.
                if (Log.Length > 0)
                    File.WriteAllText(LogFileName, Log.ToString());
            }
        }
        /// <summary>
        /// Does nothing unless Preview has reached LoadingObjects and Data has entries. Each string
        /// value that names a later key throws. For keys ["A#1","B#2"], a value "B#2" inside A#1
        /// has index 1 &gt; 0 and fails. Values that are not keys give -1 and pass.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            Solvorio.Common.Log.SuspendLogging();
            Log = new StringBuilder();
            try
            {
                if (ProgressStatus < ETransferDataProgressStatus.LoadingObjects|| Data.Count == 0) return;
                ProgressStatus = ETransferDataProgressStatus.CheckingDependencies;
                var keys = new List<string>(data.Keys);
                int k = 0;
                for (k = 0; k < keys.Count; k++)
                {
                    if (!OnProgress(k, keys[k], keys.Count, 1, 60)) return;
                    foreach (KeyValuePair<string, object> d in data[keys[k]])
                        if (d.Value is string && keys.IndexOf((string)d.Value) > k)
                            throw new Exception("Invalid Dependency for " + keys[k] + " , " + (string)d.Value);
                }
                ProgressStatus = ETransferDataProgressStatus.Saving;
                if (!OnProgress(60, null, 100, 0, 100)) return;
                // Set before base.Save so the stored record carries the export time.
                ExportTime = DateTime.Now;
                base.Save(dbs);
                if (!OnProgress(70, null, 100, 0, 100)) return;
                // The access-control entry records the date range and this transfer's ID, after
                // base.Save has run.
                Solvorio.Common.Log.AddLog("ACCESSCONTROL", null, null, null, "از تاريخ " + StartDate + " تا " + EndDate, "انتقال اطلاعات به فايل", ID, dbs);
            }
            finally
            {
                Solvorio.Common.Log.ResumeLogging();
                if (Log.Length > 0)
                    File.AppendAllText(LogFileName, Log.ToString());
            }
        }

        /// <summary>
        /// Requires ProgressStatus to have reached Previewed. The whole object is serialized, with
        /// null properties omitted and JsonIgnore members such as AllDocTypes and DocKinds left
        /// out. The file is written before dbs.Commit, so a write failure leaves the transaction
        /// uncommitted.
        /// </summary>
        public void Commit(DBSession dbs)
        {
            Log = new StringBuilder();
            try
            {
                if (ProgressStatus < ETransferDataProgressStatus.Previewed) return;
                ProgressStatus = ETransferDataProgressStatus.Serializing;
                if (!OnProgress(70, null, 100, 0, 100)) return;
                JsonSerializerSettings settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    Formatting = Formatting.Indented,
                };
                string content = JsonConvert.SerializeObject(this, Formatting.Indented, settings);

                ProgressStatus = ETransferDataProgressStatus.Committing;
                OnProgress(80, null, 100, 0, 100);
                File.WriteAllText(FileName, content);
                OnProgress(95, null, 100, 0, 100);
                dbs.Commit();

                ProgressStatus = ETransferDataProgressStatus.Done;
                OnProgress(100, null, 100, 0, 100);
                OnProgress(new ProgressEventArgs(
                    ResourceMgr.Instance().GetString("عمليات با موفقيت انجام شد"), EProgressType.Information, true));
            }
            finally
            {
                if (Log.Length > 0)
                    File.AppendAllText(LogFileName, Log.ToString());
            }
        }
    }
}
