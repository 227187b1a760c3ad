/*
 * Provides document-level services for financial documents: type titles, cascading deletion,
 * loading a document as its concrete class by ID, choosing a date and number for a new document,
 * and renumbering documents within a numbering range. Several synchronous overloads run the async
 * version through CalrenorOther.RunSync, and the DBSession overloads pass their Session on to the
 * ISession version. Loading underlies deletion: each document is reloaded as its concrete type
 * before its status is checked and it is deleted. The last members create the account chart,
 * either as a single root account or by importing an XML file of objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    using AccessControl;
    using Resource;

    using NHibernate;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Reflection;
    using System.IO;

    public partial class CKernelMgr
    {
        /// <summary>
        /// Uses the concrete parent document's title when that document is loaded; otherwise it
        /// falls back to the lookup by the DocType string.
        /// </summary>
        public string GetDocTypeTitle(CGenericDoc doc)
        {
            if (!doc.ParentDocIsLoaded())
                return GetDocTypeTitle(doc.DocType);

            return ((IDoc)doc.ParentDoc).DocTypeTitle;
        }
        public string GetDocTypeKindTitle(string DocType, EDocKind DocKind)
        {
            // The translated suffix is appended only for EDocKind.SecondaryDoc; every other kind
            // returns the plain type title.
            return GetDocTypeTitle(DocType) + (DocKind == EDocKind.SecondaryDoc ? " شعبه دو".Translate() : "");
        }
        public string GetDocTypeKindTitle(GenericDocProxy doc)
        {
            return GetDocTypeKindTitle(doc.DocType, doc.DocKind);
        }

        /// <summary>
        /// Follows the same rule as GetDocTypeTitle: it reads the loaded parent's DocTypeKindTitle,
        /// or else builds the title from DocType and DocKind.
        /// </summary>
        public string GetDocTypeKindTitle(CGenericDoc doc)
        {

            if (!doc.ParentDocIsLoaded())
                return GetDocTypeKindTitle(doc.DocType, doc.DocKind);

            return ((IDoc)doc.ParentDoc).DocTypeKindTitle;
        }

        /// <summary>
        ///  حذف رويدادهاي مرتبط 
        /// </summary>
        public void DeleteDocWithRefdocs(CGenericDoc doc)
        {
            DBSession dbs = new DBSession(false, true);

            // If DeleteDocWithRefdocs throws, Commit is skipped and the still-open session is
            // rolled back, so a partly finished cascade is undone as a whole.
            try
            {

                DeleteDocWithRefdocs(dbs, doc);
                dbs.Commit();
            }
            finally
            {
                if (dbs.Session.IsOpen)
                    dbs.Rollback();
            }
        }

        public async Task DeleteDocWithRefdocsAsync(CGenericDoc doc)
        {
            // The session comes from DoAsyncWithDBISession, so the caller does not pass one in.
            await CalrenorOther.DoAsyncWithDBISession(async (s) =>
            {
                await DeleteDocWithRefdocsAsync(s, doc);
            });
        }

        public void DeleteDocWithRefdocs(DBSession dbs, CGenericDoc doc)
        {
            // A null DBSession becomes a null ISession here rather than failing at this point.
            DeleteDocWithRefdocs(dbs?.Session, doc);
        }
        public void DeleteDocWithRefdocs(ISession s, CGenericDoc doc)
        {
            // Blocks on the async cascade so that both forms delete in the same way.
            CalrenorOther.RunSync(async () => await DeleteDocWithRefdocsAsync(s, doc));
        }

        public async Task DeleteDocWithRefdocsAsync(DBSession dbs, CGenericDoc doc)
        {
            await DeleteDocWithRefdocsAsync(dbs?.Session, doc);
        }
        /// <summary>
        /// Deletes depth-first: every document whose RefDoc is this document's ID is deleted first,
        /// recursively, so a referencing document is always removed before the one it points to.
        /// </summary>
        public async Task DeleteDocWithRefdocsAsync(ISession s, CGenericDoc doc)
        {
            //delete references
            IList<CGenericDoc> refDocs = await CPersistable.GetListAsync<CGenericDoc>(s, Condition.MakeNumeric("{0}.RefDoc", doc.ID));

            if (refDocs != null && refDocs.Count > 0)
            {
                foreach (CGenericDoc fddoc in refDocs)
                {
                    await DeleteDocWithRefdocsAsync(s, fddoc);
                }
            }
            // Reloads the document as its concrete class; LoadDocAsync throws if the ID has no
            // class name or no matching row.
            IFinDoc fdoc = await LoadDocAsync(s, doc.ID);
            // A status above Check stops the whole cascade with an exception, including any
            // children already deleted in the same session, which the caller's rollback can undo.
            if (fdoc.DocStatus > EDocStatus.Check)
            {
                throw new Exception("رويداد {0} با وضعيت رسيدگي يا قطعي قابل حذف نيست".Translate(doc.LogDescription));
            }

            // The document is moved back to draft before it is deleted.
            await fdoc.DownToDraftAsync(s);

            ((IPersistable)fdoc).Delete(s);
        }
        public IFinDoc LoadDoc(int ID, bool GetX = false)
        {
            return CalrenorOther.RunWithDBISession(s => LoadDoc(s, ID, GetX));
        }
        public async Task<IFinDoc> LoadDocAsync(int ID, bool GetX = false)
        {
            return await CalrenorOther.RunAsyncWithDBISession(async (s) => await LoadDocAsync(s, ID, GetX));
        }
        /// <summary>
        /// Reads the stored ClassName for this ID from the generic document rows, and from IDGuide
        /// when no generic document has that ID.
        /// </summary>
        public IFinDoc LoadDoc(ISession dbs, int ID, bool GetX = false)
        {
            var cls = CPersistable.Get<string, CGenericDoc>(dbs, new QueryParam() { Select = "{0}.ClassName", Condition = "{0}=" + ID });
            if (cls.Empty())
                cls = CPersistable.Get<string, IDGuide>(dbs, new QueryParam() { Select = "{0}.ClassName", Condition = "{0}=" + ID });
            if (cls.Empty()) throw new Exception("كليد {0} معتبر نيست".Translate(ID));

            // The assembly name is everything before the last dot of the class name, so
            // "Solvorio.Treasury.CRcvSbjItem" resolves in assembly "Solvorio.Treasury".
            var tp = Type.GetType(Assembly.CreateQualifiedName(cls.Substring(0, cls.LastIndexOf('.')), cls));
            if (tp == null) throw new Exception("رويداد مرتبط پيدا نشد".Translate() + " شناسه: ".Translate() + ID);

            var ret = CPersistable.Get(dbs, tp, ID) as IFinDoc;
            if (ret == null) throw new Exception("رويداد مرتبط پيدا نشد. شناسه: {0}".Translate(ID));

            ((IDoc)ret).GenericDoc.ParentDoc = ret;

            // With GetX set, OnGetX runs on the same session before the document is returned.
            if (GetX)
                (ret as CPersistable)?.OnGetX(dbs);

            return ret;
        }
        /// <summary>
        /// Async twin of LoadDoc; its "type not found" error also names the type string it tried.
        /// </summary>
        public async Task<IFinDoc> LoadDocAsync(ISession dbs, int ID, bool GetX = false)
        {
            var cls = await CPersistable.GetAsync<string, CGenericDoc>(dbs, new QueryParam() { Select = "{0}.ClassName", Condition = "{0}=" + ID });
            if (cls.Empty())
                cls = await CPersistable.GetAsync<string, IDGuide>(dbs, new QueryParam() { Select = "{0}.ClassName", Condition = "{0}=" + ID });
            if (cls.Empty()) throw new Exception("كليد {0} معتبر نيست".Translate(ID));

            var typeName = Assembly.CreateQualifiedName(cls.Substring(0, cls.LastIndexOf('.')), cls);
            var tp = Type.GetType(typeName);
            if (tp == null) throw new Exception("رويداد مرتبط پيدا نشد. شناسه: {0} زيرا نوع '{1}' معتبر نمي باشد.".Translate(ID, typeName));

            var ret = (await CPersistable.GetAsync(dbs, tp, ID) as IFinDoc) ?? throw new Exception("رويداد مرتبط پيدا نشد. شناسه: {0}".Translate(ID));
            ((IDoc)ret).GenericDoc.ParentDoc = ret;

            if (GetX)
                (ret as CPersistable)?.OnGetX(dbs);

            return ret;
        }
        public IFinDoc LoadDoc(DBSession dbs, int ID, bool GetX = false)
        {
            return LoadDoc(dbs.Session, ID, GetX);
        }
        public async Task<IFinDoc> LoadDocAsync(DBSession dbs, int ID, bool GetX = false)
        {
            return await LoadDocAsync(dbs.Session, ID, GetX);
        }

        /// <summary>
        /// Returns the latest DocDate among documents of the same class that match the document's
        /// numbering-range condition, with "{0}" in that condition replaced by the query alias.
        /// </summary>
        public virtual string GetMaxDocDate(IFinDoc finDoc)
        {
            var dbs = new DBSession(false, true);
            try
            {
                string str = Convert.ToString(dbs.GetFirstResult("Select Max(OBJECT_ALIAS.GenericDoc.DocDate) From " + finDoc.ClassName + " OBJECT_ALIAS Where " + string.Format(((IDoc)finDoc).DocNoRangeCondition, "OBJECT_ALIAS")));
                // When no matching document exists, it returns the current year's start if this
                // document has no date, or else the start of the fiscal year that contains its
                // date.
                return (!str.Empty()) ? str : ((IDoc)finDoc).DocDate.Empty() ? CurrentYear.StartDate : CFYear.Get(((IDoc)finDoc).DocDate).StartDate;
            }
            finally
            {
                dbs.Close();
            }
        }

        public void GetDocNoDocDate(IFinDoc xFDoc, ref int xDocNo, ref string xDocDate, bool today = false)
        {
            // Lambdas cannot capture ref parameters, so the values go through locals and are
            // copied back after the session has run.
            int rDocNo = 0;
            string rDocDate = xDocDate;
            CalrenorOther.RunWithDBISession(s =>
            {
                GetDocNoDocDate(s, xFDoc, ref rDocNo, ref rDocDate, today);
            });
            xDocNo = rDocNo;
            xDocDate = rDocDate;
        }


        /// <summary>
        /// Chooses the date and the next number for a new document; the number always comes from
        /// GetNewDocNo once the date is settled.
        /// </summary>
        public void GetDocNoDocDate(ISession s, IFinDoc xFDoc, ref int xDocNo, ref string xDocDate, bool today = false)
        {
            bool ignoreDocKindStatus = xFDoc.IgnoreDocKindForDocTypeCondition;
            try
            {
                string strToday = CalrenorDateTime.ShamsiToday();

                // Uses the latest existing date when the system level is Peyvand or higher, unless
                // today was requested and today falls inside the current year; in every other case
                // today's date is used.
                if (AppConfig.Instance().SystemLevel >= AppConfig.ECalrenorSystemLevel.Peyvand && !(today && strToday.Between(CurrentYear?.StartDate, CurrentYear?.EndDate)))
                {
                    // An input date outside the current year is moved to that year's start before
                    // it is used to build the range condition.
                    if (!xFDoc.IgnoreCurrentYearValidation && CurrentYear != null
                        && !xDocDate.Between(CurrentYear.StartDate, CurrentYear.EndDate))
                    {

                        xDocDate = CurrentYear.StartDate;
                    }
                    // Set on only while the range condition is built and queried; the original
                    // value is restored before numbering and again in finally, even if the query
                    // throws.
                    xFDoc.IgnoreDocKindForDocTypeCondition = true;


                    xDocDate = Convert.ToString(DBSession.GetFirstResult(s, "Select Max(OBJECT_ALIAS.GenericDoc.DocDate) From " + xFDoc.ClassName + " OBJECT_ALIAS Where " + string.Format(((IDoc)xFDoc).GetDocNoRangeCondition(xDocDate), "OBJECT_ALIAS")));

                    // An empty or invalid maximum, as when no document exists yet, falls back to
                    // the current year's start, or to today when there is no current year.
                    if (!CalrenorDateTime.ValidDate(xDocDate))
                        xDocDate = CurrentYear?.StartDate ?? strToday;

                    // The document's own date is filled in only when it does not already hold a
                    // valid date.
                    if (!CalrenorDateTime.ValidDate(((IDoc)xFDoc).DocDate))
                        ((IDoc)xFDoc).DocDate = xDocDate;
                }
                else
                {
                    xDocDate = strToday;
                }

                xFDoc.IgnoreDocKindForDocTypeCondition = ignoreDocKindStatus;

                xDocNo = xFDoc.GetNewDocNo(s);
            }
            finally
            {
                xFDoc.IgnoreDocKindForDocTypeCondition = ignoreDocKindStatus;
            }
        }

        /// <summary>
        /// Returns the highest DocNo of the given class dated inside the current fiscal year, or 0
        /// when there is none, since Max yields null on no rows.
        /// </summary>
        public int GetMaxDocNo(DBSession dbs, string xType)
        {
            string minDate = CurrentYear.StartDate;
            string maxDate = CurrentYear.EndDate;

            object obj = dbs.Session.CreateQuery("select Max(j.GenericDoc.DocNo) from " + xType + " j where j.GenericDoc.DocDate between :minDate and :maxDate").
            SetString("minDate", minDate).SetString("maxDate", maxDate).
            SetMaxResults(1).UniqueResult();
            if (obj != null)
                return (int)obj;
            else
                return 0;

        }
        public int GetMaxDocNo(string xType)
        {
            DBSession dbs = new DBSession(false, true);
            int ret = GetMaxDocNo(dbs, xType);
            dbs.Close();
            return ret;
        }

        /// <summary>
        /// Accepts only dates of the form dddd/dd/dd; null or any other form throws before the
        /// quoted date is placed in the fiscal-year condition.
        /// </summary>
        public int GetMaxDocNo(DBSession dbs, string xType, string forDate)
        {
            CFYear fy = null;
            if (forDate != null && System.Text.RegularExpressions.Regex.IsMatch(forDate, "^[0-9]{4}/[0-9]{2}/[0-9]{2}$"))
            {
                fy = CPersistable.Get<CFYear>(dbs, "'" + forDate + "' between {0}.StartDate and {0}.EndDate");
            }
            else
            {
                throw new Exception("فرمت تاريخ درست نيست!".Translate());

            }
            // If no fiscal year contains forDate, it throws rather than returning 0.
            if (fy != null)
            {

                string minDate = fy.StartDate;
                string maxDate = fy.EndDate;

                object obj = dbs.Session.CreateQuery("select Max(j.GenericDoc.DocNo) from " + xType + " j where j.GenericDoc.DocDate between :minDate and :maxDate").
                SetString("minDate", minDate).SetString("maxDate", maxDate).
                SetMaxResults(1).UniqueResult();
                return obj != null ? (int)obj : 0;
            }
            else
                throw new Exception("براي تاريخ {0} سال مالي تعريف نشده است!".Translate(forDate));

        }
        public int GetMaxDocNo(string xType, string forDate)
        {
            DBSession dbs = new DBSession(false, true);
            int ret = GetMaxDocNo(dbs, xType, forDate);
            dbs.Close();
            return ret;
        }

        /// <summary>
        /// The next number is one more than the highest number in the document's range dated
        /// strictly before it, or 1 when the document falls on its fiscal year's first day; for
        /// example, an earlier maximum of 14 gives 15.
        /// </summary>
        public int GetReArrangeDocNo(CFinDoc fromDoc)
        {
            int newDocNo = 0;

            if (CFYear.Get(fromDoc.DocDate).StartDate.CompareTo(fromDoc.DocDate) < 0)
            {
                int? maxDocNo = CPersistable.Get<int?>(fromDoc.GetType(), new QueryParam
                {
                    Select = "max({0}.GenericDoc.DocNo)",
                    Condition = fromDoc.DocNoRangeCondition.Merge(Condition.MakeLessThan("{0}.GenericDoc.DocDate", fromDoc.DocDate))
                });
                // A null maximum, when no earlier documents exist, counts as 0, so the result is
                // 1.
                newDocNo = Math.Max(newDocNo, maxDocNo.GetValueOrDefault());
            }

            return newDocNo + 1;
        }

        public void ReArrangeDocNos(CFinDoc fromDoc, int docNo, bool throwErrorOnNonDraftDoc = true)
        {
            CalrenorOther.RunSync(async () => await ReArrangeDocNosAsync(fromDoc, docNo, throwErrorOnNonDraftDoc));
        }
        /// <summary>
        /// Renumbers, from docNo upward, every document of fromDoc's class in its range dated on or
        /// after fromDoc's date, in order of date, then number, then ID, all in one committed
        /// session.
        /// </summary>
        public async Task ReArrangeDocNosAsync(CFinDoc fromDoc, int docNo, bool throwErrorOnNonDraftDoc = true)
        {
            // In advanced-edit mode only documents above Check block renumbering; otherwise any
            // document above Draft does.
            if (UseAdvancedEdit)
                throwErrorOnNonDraftDoc = false;

            var fy = await CFYear.GetAsync(fromDoc.DocDate);

            string cond = fromDoc.DocNoRangeCondition.Merge(Condition.MakeGreaterThanOrEqual("{0}.GenericDoc.DocDate", fromDoc.DocDate));

            EDocStatus throwFor = throwErrorOnNonDraftDoc ? EDocStatus.Draft : EDocStatus.Check;

            // This existence check runs before the renumbering session is opened, so no row is
            // changed when it fails.
            bool haveNonDraftDocError =
                CPersistable.Exist(fromDoc.GetType(), cond.Merge(
                 Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocStatus", (double)throwFor)));

            if (haveNonDraftDocError)
                throw new Exception(throwFor == EDocStatus.Draft ? "حداقل يك رويداد بعد از تاريخ داده شده با وضعيت غير پيش نويس وجود دارد".Translate() : "حداقل يك رويداد بعد از تاريخ داده شده با وضعيت رسيدگي يا قطعي وجود دارد".Translate());


            DBSession dbs = new DBSession(false, true);
            try
            {
                IList<CGenericDoc> gdocs = await CPersistable.GetListAsync<CGenericDoc>(dbs, fromDoc.GetType(),
                        new QueryParam
                        {
                            Select = "{0}.GenericDoc",
                            Condition = cond + " order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo, {0}.ID",
                        });

                CGenericDoc g = gdocs.FirstOrDefault();
                if (g == null)
                    throw new CException("هيچ رويدادي بعد از شماره داده شده در سال مالي {0} يافت نشد".Translate(fy.Title));

                // The concrete type is taken from the first document only and is then used for the
                // ObjVer update of every document.
                var docType = Type.GetType(Assembly.CreateQualifiedName(g.ClassName.Substring(0, g.ClassName.LastIndexOf('.')), g.ClassName));
                // The treasury item comments are rewritten only when a table is mapped for
                // CRcvSbjItem.
                bool rcvpay = !CalrenorOther.Empty(HBFactory.Instance().GetTableName("Solvorio.Treasury.CRcvSbjItem"));
                foreach (CGenericDoc gdoc in gdocs)
                {
                    int oldDocNo = gdoc.DocNo;
                    // Numbers are handed out one by one; for example, docNo 10 over documents
                    // numbered 10, 12 and 13 leaves the first unchanged and renumbers the others
                    // to 11 and 12.
                    gdoc.DocNo = docNo++;
                    if (gdoc.DocNo != oldDocNo)
                    {
                        // Documents whose number is already correct skip every update below,
                        // including the log entry and the ObjVer increment.
                        await CPersistable.UpdateFieldsAsync<CGenericDoc>(dbs.Session, gdoc.ID, "DocNo=" + gdoc.DocNo, true);
                        await CPersistable.UpdateFieldsAsync(dbs.Session, docType, "ID = " + gdoc.ID, "ObjVer = ObjVer + 1", false);
                        await Log.AddLogAsync(fromDoc.LogSystem, fromDoc.DocTypeTitle, gdoc.DocDate, gdoc.DocNo, " شماره قبلي: ".Translate() + oldDocNo, "مرتب سازي".Translate(), gdoc.ID, dbs);
                        // Replaces the old number with the new one inside the descriptions of
                        // ledger items that point to this document through GenericDoc or
                        // SubjectID.
                        dbs.Session.CreateQuery(string.Format("update CGenLdItem si set si.Dsc= replace(si.Dsc, '{0}', '{1}') where si.GenericDoc={2} or si.SubjectID={3}", oldDocNo, gdoc.DocNo, gdoc.ID, gdoc.ID)).ExecuteUpdate();
                        if (rcvpay)
                        {
                            await dbs.Session.CreateQuery(string.Format("update CRcvSbjItem si set si.Comments= replace(si.Comments, '{0}', '{1}') where si.SubjDocID={2}", oldDocNo, gdoc.DocNo, gdoc.ID)).ExecuteUpdateAsync();
                            await dbs.Session.CreateQuery(string.Format("update CPaySbjItem si set si.Comments= replace(si.Comments, '{0}', '{1}') where si.SubjDocID={2}", oldDocNo, gdoc.DocNo, gdoc.ID)).ExecuteUpdateAsync();
                        }
                        // For these two document types the linked Weighing row's UsageTitle is
                        // rebuilt with the new number through raw SQL.
                        if (gdoc.DocType.Equals("PortPermit"))
                        {
                            await dbs.Session.CreateSQLQuery(
                                    string.Format(@"update g set UsageTitle = 'پروانه {0}'
                            from Weighing  g join PortPermit p on p.Weighing=g.id join GenericDoc pg on p.id=pg.id
                            where pg.ID={1}", gdoc.DocNo, gdoc.ID)).ExecuteUpdateAsync();
                        }
                        if (gdoc.DocType.Equals("WheatRcvDoc"))
                        {
                            await dbs.Session.CreateSQLQuery(
                                    string.Format(@"update g set UsageTitle = 'رسيد {0}'
                            from Weighing  g join WheatRcvDoc p on p.WeighID=g.id join GenericDoc pg on p.id=pg.id
                            where pg.ID={1}", gdoc.DocNo, gdoc.ID)).ExecuteUpdateAsync();
                        }

                    }
                }
                // All renumbering updates are committed together; on failure, finally closes the
                // session without committing.
                await dbs.CommitAsync();
            }
            finally
            {
                if (dbs.Session.IsOpen)
                    await dbs.CloseAsync();
            }
        }

        /// <summary>
        /// Returns the text of the first direct child with the given name, or an empty string when
        /// there is none.
        /// </summary>
        private string GetSubNodeText(System.Xml.XmlNode node, string Name)
        {
            foreach (System.Xml.XmlNode n in node.ChildNodes)
            {
                if (n.Name == Name)
                    return n.InnerText;
            }
            return "";
        }

        /// <summary>
        /// Returns the account that already has the node's Code, and creates and saves one from the
        /// node's fields only when none exists.
        /// </summary>
        private CAccount AddAccounts(System.Xml.XmlNode node)
        {
            CAccount acc = CTree<CAccount>.GetByCode(CalrenorOther.Val64(GetSubNodeText(node, "Code"), false), false);
            if (acc == null)
            {
                acc = new CAccount();
                acc.Name = GetSubNodeText(node, "Name");
                acc.Code = CalrenorOther.Val64(GetSubNodeText(node, "Code"), false);
                // Nature and the two flags are parsed with CalrenorOther.Val; a non-zero value
                // sets a flag.
                acc.Nature = (EAccountNature)CalrenorOther.Val(GetSubNodeText(node, "Nature"));
                acc.IsLeaf = CalrenorOther.Val(GetSubNodeText(node, "IsLeaf")) != 0;
                acc.HasSubSb = CalrenorOther.Val(GetSubNodeText(node, "HasSubSb")) != 0;
                if (CalrenorOther.Val64(GetSubNodeText(node, "Parent"), false) > 0)
                    acc.Save();
                else
                    acc.Save();
            }
            return acc;
        }

        /// <summary>
        /// Follows the same get-or-create pattern as AddAccounts, but only Name and Code are set.
        /// </summary>
        private CSubSb AddSubSbs(System.Xml.XmlNode node)
        {
            CSubSb acc = CTree<CSubSb>.GetByCode(CalrenorOther.Val64(GetSubNodeText(node, "Code"), false), false);
            if (acc == null)
            {
                acc = new CSubSb();
                acc.Name = GetSubNodeText(node, "Name");
                acc.Code = CalrenorOther.Val64(GetSubNodeText(node, "Code"), false);
                if (CalrenorOther.Val64(GetSubNodeText(node, "Parent"), false) > 0)
                    acc.Save();
                else
                    acc.Save();
            }
            return acc;
        }
        public void CreateSchema()
        {

            // In tax-book-only mode the chart is just one non-leaf root account with code 1, and
            // no file is imported.
            if (AppConfig.Instance().UseTaxBook && !AppConfig.Instance().UseBook)
            {
                CAccount cAccount = new CAccount();
                cAccount.Name = "حساب هاي معين".Translate();
                cAccount.Code = 1;
                cAccount.IsLeaf = false;
                cAccount.Parent = null;
                cAccount.Save();
                return;
            }
            // The default object file is read from the application's base directory.
            string cscFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solvorio.Kernel.xml");
            // A culture-specific file, such as Solvorio.Kernel.fa.xml, is used instead of the
            // default one when it exists.
            var cscFileLocal = cscFile.Replace(".xml", "." + AppConfig.Instance().Application.Culture + ".xml");
            if (File.Exists(cscFileLocal))
                cscFile = cscFileLocal;

            // Imports whichever file was chosen, the culture-specific one or the default.
            ObjectReader.ImportObjects(cscFile);
        }
    }
}
