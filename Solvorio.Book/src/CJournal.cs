using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Book
{
    /// <summary>
    /// Represents a single entry in a financial generic ledger system.
    /// </summary>
    public class CJournal : CFinDoc
    {
        /// <summary>
        /// Searches for journal entries asynchronously based on specified conditions.
        /// </summary>
        /// <param name="cnd">The condition string for filtering journals.</param>
        /// <returns>A task that represents the asynchronous search operation, containing a list of journals.</returns>
        public static Task<IList<JournalProxy>> SearchJournalsAsync(string cnd)
        {
            // The user's visibility restrictions are always merged into the caller's condition.
            cnd = Condition.Merge(cnd, UserCondition("{0}"), true);
            // The items join is added only when the condition references the ji alias. This avoids
            // duplicate rows from the join when it is not needed.
            var ji = cnd.Contains("ji.") ? "left join {0}.Items ji" : "";

            return GetListAsync<JournalProxy, CJournal>(new QueryParam()
            {
                Select = @"{0}.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, gd.DocStatus as DocStatus, gd.Comments as Comments,
                               gd.DocKind as DocKind, {0}.Amount as Amount, {0}.JournalType as JournalType, {0}.AttachmentCount as AttachmentCount, 
                               creator.Name as CreatorName, editor.Name as EditorName, confirmer.Name as ConfirmerName",
                Join = @"left join {0}.GenericDoc gd " + ji + @"
                            left join gd.Creator creator left join gd.Editor editor left join gd.Confirmer confirmer",
                Condition = cnd + " order by gd.DocDate desc, gd.DocNo desc",
                ResultTransformer = Transformers.AliasToBean(typeof(JournalProxy))
            }, true);
        }

        /// <summary>
        /// Gets or sets the collection of items associated with this journal entry.
        /// </summary>
        public ISet<CJournalItem> Items { get; set; }

        /// <summary>
        /// Gets or sets the type of the journal entry (e.g., regular, adjusting, closing).
        /// </summary>
        public EJournalType JournalType { get; set; }

        /// <summary>
        /// Gets or sets the total amount of the journal entry.
        /// </summary>
        public virtual double Amount { get; set; }

        /// <summary>
        /// Gets the description of the journal type.
        /// </summary>
        public string JournalTypeTitle => CalrenorOther.GetEnumDescription<EJournalType>(JournalType);

        /// <summary>
        /// Gets or sets an identifier used for exporting the journal entry.
        /// </summary>
        public int ExportID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the document kind should be ignored when generating document numbers for book and treasury transactions.
        /// </summary>
        public override bool IgnoreDocKindForDocTypeCondition
        {
            get
            {
                // Setting this only affects the base flag. The getter still returns true when the
                // kernel setting is on.
                return base.IgnoreDocKindForDocTypeCondition || CKernelMgr.Instance().IgnoreDocKindForDocNoForBookAndTreasury;
            }

            set
            {
                base.IgnoreDocKindForDocTypeCondition = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the journal entry involves multiple currencies.
        /// </summary>
        public override bool HasMultiCurrency
        {
            get
            {
                // The getter always reflects the kernel setting, whatever value was set.
                return CKernelMgr.Instance().UseMultiCurrency;
            }

            set
            {
                base.HasMultiCurrency = value;
            }
        }

        /// <summary>
        /// Retrieves the list of journal items associated with a specified tax document.
        /// </summary>
        /// <param name="t">The tax document.</param>
        /// <param name="tu">The tax document use type.</param>
        /// <returns>A journal item corresponding to the specified tax document and use type, or null if none found.</returns>
        public CJournalItem GetItemOfTTMS(CTTMSBase t, ETTMSJournalItemsUseType tu)
        {
            if (Items == null) return null;
            // A new tax record has no ID yet, so it is matched by reference; a saved one is
            // matched by ID. A null TTMS on an item never matches a saved record.
            return Items.FirstOrDefault(i => ((t.IsNew && (i.TTMS == t)) || (!t.IsNew && (t.ID == i.TTMS?.ID)))
            && i.TTMSUseType == tu);
        }

        /// <summary>
        /// Retrieves all journal items associated with specified tax document.
        /// </summary>
        /// <param name="t">The tax document.</param>
        /// <returns>List of journal items corresponding to the specified tax document, or null if none found.</returns>
        public List<CJournalItem> GetAllItemsOfTTMS(CTTMSBase t)
        {
            if (Items == null) return null;
            // Uses the same matching rule as GetItemOfTTMS but ignores the use type.
            var result = Items.Where(i => (t.IsNew && (i.TTMS == t)) || (!t.IsNew && (t.ID == i.TTMS?.ID)));
            if (result == null) return null;
            return result.ToList();
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);

            // Loads the account of each item along with the journal. An item without an account is
            // skipped.
            foreach (var ji in Items)
            {
                ji.Account?.OnGetX(dbs);
            }

            // Sorts the items by RowNo for binding.
            var bi = BindingSet<CJournalItem>.ConvertFrom(Items);
            bi.ApplySort("RowNo", ListSortDirection.Ascending);
            bi.AllowSorting = true;
        }

        /// <summary>
        /// Checks the chronological order of this journal entry against others and validates against errors.
        /// </summary>
        /// <returns>The error status indicating if there are issues with the chronological order.</returns>
        public EJournalError HierarchialOrder()
        {
            // A journal in the same number range with a higher DocNo but an earlier DocDate breaks
            // date order going forward. This check runs first, so when both directions fail, only
            // the forward error is returned.
            if (Exist<CJournal>(Condition.Merge(DocNoRangeCondition,
                Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocNo", DocNo, true),
                Condition.MakeLessThan("{0}.GenericDoc.DocDate", DocDate))))
                return EJournalError.ForwardHierarchialJournal;

            // A journal in the same number range with a lower DocNo but a later DocDate breaks
            // date order going backward.
            if (Exist<CJournal>(Condition.Merge(DocNoRangeCondition,
                Condition.MakeNumericLessThan("{0}.GenericDoc.DocNo", DocNo, true),
                Condition.MakeGreaterThan("{0}.GenericDoc.DocDate", DocDate))))
                return EJournalError.BackwardHierarchialJournal;

            return EJournalError.None;
        }

        public override bool CanEdit
        {
            get
            {
                // A cached _canEdit overrides the computed value. Otherwise, a saved journal of
                // type Other can never be edited. A new journal needs INS_Journal or EDIT_Journal,
                // and a saved one needs EDIT_Journal.
                return _canEdit ?? (base.CanEdit && ((IsNew || JournalType != EJournalType.Other) && (IsNew && AccessMgr.Instance().IsPermitted("INS_Journal") || AccessMgr.Instance().IsPermitted("EDIT_Journal"))));
            }
        }

        public override bool CanDelete
        {
            get
            {
                // A cached _canDelete overrides the computed value. Otherwise, deletion also
                // requires DEL_Journal.
                return _canDelete ?? (base.CanDelete && AccessMgr.Instance().IsPermitted("DEL_Journal"));
            }
        }

        #region CFinDoc Overrides

        public bool IgnoreCheckGenAccount => JournalType == EJournalType.TemporaryClosing;

        public override void GenerateGenLdItems(ISession s)
        {
            // Ledger lines that already exist on a document past Confirmed are left untouched, so
            // posting is never redone after confirmation.
            if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Confirmed) return;

            GenLdItems.Clear();

            // An unbalanced journal ends with no ledger lines, because the existing ones were
            // cleared just above.
            if (!Balanced) return;

            foreach (CJournalItem ji in Items)
            {
                // The ledger account check is skipped only for TemporaryClosing journals, through
                // IgnoreCheckGenAccount.
                AddGenLdItem(s, ji.Account, ji.Place, ji.Center, ji.Project, ji.SubSb, ji.Debit, ji.Credit, ji.Dsc, ji.DocRefNo, 0, ji.CurrentCurrency, IgnoreCheckGenAccount);
            }
        }

        #endregion

        /// <summary>
        /// Consolidates journal items by combining entries with identical credit status, account, sub-subgroup, place, center, and project,
        /// ensuring the new descriptions match the journal comments.
        /// </summary>
        public void BrfJournalItems()
        {
            var completeList = new List<CJournalItem>();
            // Items with the same side (IsCredit), account, SubSb, place, center and project are
            // summed into the first item kept for that key. A merged item's Dsc is replaced by the
            // journal Comments, while an item that never absorbs another keeps its own Dsc. For
            // example, two debit lines of 100 and 250 on the same account and dimensions become
            // one debit line of 350.
            CJournalItem matchItem;
            foreach (CJournalItem item in Items)
            {
                matchItem = null;
                foreach (CJournalItem i in completeList)
                {
                    if (i.IsCredit != item.IsCredit || i.AccountID != item.AccountID || i.SubSbID != item.SubSbID ||
                        i.PlaceID != item.PlaceID || i.CenterID != item.CenterID || i.ProjectID != item.ProjectID)
                        continue;
                    matchItem = i;
                    break;
                }

                if (matchItem != null)
                {
                    matchItem.Debit += item.Debit;
                    matchItem.Credit += item.Credit;
                    matchItem.Dsc = Comments;
                    continue;
                }
                completeList.Add(item);
            }

            // The set is rebuilt from the surviving items, so absorbed items leave the journal.
            // Kept items already have a nonzero RowNo, so AddItem keeps their numbers but may
            // still fill a missing place or project from the defaults.
            Items.Clear();
            foreach (CJournalItem j in completeList)
            {
                AddItem(j);
            }
        }

        /// <summary>
        /// Calculate Amount and DocAmount
        /// </summary>
        /// <returns>Amount</returns>
        public double CalculateAmount()
        {
            // Amount is the larger of the two sides, in base currency. DocAmount is always the
            // debit side. For example, debit 500 and credit 480 give Amount 500 and DocAmount 500.
            Amount = Math.Max(CreditAmount, DebitAmount);
            DocAmount = DebitAmount;
            return Amount;
        }

        /// <summary>
        /// Save all changes to Journal and related Journal Items
        /// </summary>
        /// <param name="xdbs">Use the Database session</param>
        public override void Save(DBSession xdbs)
        {
            // Validation, tax record cleanup and saving run under one lock per document, so
            // concurrent saves cannot interleave these steps.
            lock (GetLockForSave(this))
            {
                var err = (EJournalError)Validate1(xdbs);
                // A duplicate number raises DocNoExistException, so callers can tell it apart from
                // the other validation errors.
                if (err == EJournalError.RepetitiveJournalNo)
                {
                    throw new DocNoExistException("خطا در ثبت {0} : {1}".Translate(DocDescriptionDate, GetErrorMessage(err)));
                }
                if (err != EJournalError.None)
                {
                    throw new Exception("خطا در ثبت {0} : {1}".Translate(DocDescriptionDate, GetErrorMessage(err)));
                }

                // When no item uses the header currency, the header takes the currency of the
                // first item in set enumeration order. A journal with no items keeps its header
                // currency.
                if (Items.Any() && Items.All(i => i.CurrentCurrency != CurrentCurrency))
                    CurrentCurrency = Items.Select(i => i.CurrentCurrency).FirstOrDefault();

                if (AppConfig.Instance().UseTaxBook && !IsNew)
                {
                    // Tax records held by the journal but no longer referenced by any item are
                    // deleted along with it. This only runs for existing journals when the tax
                    // book is enabled.
                    var removed = TTMSItems?.Except(Items?.Select(s => s.TTMS))?.ToList();
                    if (removed != null && removed.Count > 0)
                    {
                        foreach (CTTMSBase task in removed)
                        {
                            task.Delete(xdbs);
                            TTMSItems?.Remove(task);
                        }
                    }
                }

                // Row numbers are compacted before posting, so the ledger lines and the saved
                // items share a contiguous 1..n order. Amount is computed after GenerateGenLdItems
                // and before the base save persists it.
                UpdateRowNos();
                base.GenerateGenLdItems(xdbs);
                CalculateAmount();
                base.Save(xdbs);
            }
        }

        /// <summary>
        /// Save all changes to Journal and related Journal Items
        /// </summary>
        /// <param name="xDbs">Use the Database session</param>
        public override async Task SaveAsync(DBSession xDbs, object xParam)
        {
            // This path takes no lock and does not remove orphaned tax records, unlike Save.
            var err = (EJournalError)Validate1(xDbs);
            if (err == EJournalError.RepetitiveJournalNo)
            {
                throw new DocNoExistException(GetErrorMessage(err));
            }
            if (err != EJournalError.None)
            {
                throw new Exception(GetErrorMessage(err));
            }

            if (Items.Any() && Items.All(i => i.CurrentCurrency != CurrentCurrency))
                CurrentCurrency = Items.Select(i => i.CurrentCurrency).FirstOrDefault();

            UpdateRowNos();
            base.GenerateGenLdItems(xDbs);
            CalculateAmount();
            await base.SaveAsync(xDbs, xParam);
        }

        /// <summary>
        /// Add a new item to the journal item list.
        /// </summary>
        /// <param name="xItem">An item that is going to add to the journal.</param>
        public void AddItem(CJournalItem xItem)
        {
            if (xItem == null) return;
            // Always throws when a default place is needed but not configured, and also when a
            // default project is needed but not configured.
            AddItem(xItem, true, true);
        }

        public CJournalItem NewItem(bool setDefaults = true)
        {
            return new CJournalItem
            {
                Journal = this,
                Account = setDefaults ? CKernelMgr.Instance().DefaultAccount : null,
                SubSb = setDefaults ? CKernelMgr.Instance().DefaultSubSb : null,
                Center = setDefaults ? CKernelMgr.Instance().DefaultCenter : null,
                Project = setDefaults ? CKernelMgr.Instance().DefaultProject : null,
                Place = setDefaults ? CKernelMgr.Instance().DefaultPlace : null,
                CurrentCurrency = CKernelMgr.Instance().PreferCurrency(this)
            };
        }

        public void AddItem(CJournalItem xItem, bool xThrowIfDefaultPlaceIsNull, bool xThrowIfDefaultPrpjectIsNull = false)
        {
            // A missing place is filled from the default only when places are in use. If throwing
            // is disabled, the place may still stay null.
            if (CKernelMgr.Instance().UsePlace && xItem.Place == null)
            {
                var defaultPlace = CKernelMgr.Instance().DefaultPlace;
                if (xThrowIfDefaultPlaceIsNull && defaultPlace == null)
                    throw new Exception("محل پيش فرض مشخص نيست".Translate());

                xItem.Place = defaultPlace;
            }

            if (CKernelMgr.Instance().ProjectIsRequired && xItem.Project == null)
            {
                var defaultPlace = CKernelMgr.Instance().DefaultProject;
                if (xThrowIfDefaultPrpjectIsNull && defaultPlace == null)
                    throw new Exception("پروژه پيش فرض مشخص نيست".Translate());

                xItem.Project = defaultPlace;
            }

            // RowNo 0 means unnumbered. The item is appended after the current highest RowNo, or
            // gets 1 in an empty journal.
            if (xItem.RowNo == 0)
                xItem.RowNo = Items.Count == 0 ? 1 : Items.Max(i => i.RowNo) + 1;

            Items.Add(xItem);
            // The back-reference is set after the item is added to the set.
            xItem.Journal = this;
        }

        /// <summary>
        /// Rearranges the RowNo properties of the journal items in ascending order based on their order in the journal entry.
        /// </summary>
        public void UpdateRowNos()
        {
            var items = GetSortedItems();
            int i = 0;
            foreach (CJournalItem item in items)
            {
                // Renumbers from 1 in GetSortedItems order. Ties on RowNo put the larger
                // debit-minus-credit value first.
                item.RowNo = ++i;
            }
        }

        /// <summary>
        /// Remove an item from the journal item list.
        /// </summary>
        /// <param name="xItem">An item that is going to remove from the journal.</param>
        /// <param name="delTTMS">If true, also related TTMS must be deleted too</param>
        public void RemoveItem(CJournalItem xItem, bool delTTMS = true)
        {
            if (xItem == null) return;

            Items.Remove(xItem);

            // Every other item that shares the removed item's tax record is also removed. The
            // record is then dropped from TTMSItems, so no item is left pointing at it.
            if (delTTMS)
            {
                var tt = xItem.TTMS;
                if (tt != null)
                {
                    foreach (var v in Items.Where(x => x.TTMS == tt).ToList())
                    {
                        v.TTMS = null;
                        Items.Remove(v);
                    }

                    TTMSItems.Remove(tt);
                }
            }
        }

        public IList GetSortedItems()
        {
            return Items.OrderBy(x => x.RowNo).ThenByDescending(x => x.Debit - x.Credit).ToList();
        }

        #region Amounts

        public override double DebitAmount
        {
            get { return Items.Sum(i => i.DebitAsBaseCurrency); }
        }

        public override double CreditAmount
        {
            get { return Items.Sum(i => i.CreditAsBaseCurrency); }
        }

        public override void BalanceBy(ICurrencyable xItem)
        {
            // Items linked to a tax record are never used to balance the journal, so their amounts
            // stay as the tax record set them.
            if (xItem is CJournalItem jItem && jItem.TTMS != null)
                return;
            base.BalanceBy(xItem);
        }

        public override string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            return CJournal.UserCondition(alias, usr);
        }

        public static string UserCondition(string alias = "{0}", IUser usr = null)
        {
            // A journal is hidden when any of its items uses a place, project, center, account or
            // SubSb the user may not see. Place, project and center are checked only when those
            // dimensions are in use.
            return Condition.Merge(
            CKernelMgr.Instance().UsePlace ? Condition.NotExists<CJournalItem>("{0}.Journal", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr, ignoreAbstractPermission: true), alias) : "",
            CKernelMgr.Instance().UseProject ? Condition.NotExists<CJournalItem>("{0}.Journal", CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, ignoreAbstractPermission: true), alias) : "",
            CKernelMgr.Instance().UseCenter ? Condition.NotExists<CJournalItem>("{0}.Journal", CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, ignoreAbstractPermission: true), alias) : "",
            Condition.NotExists<CJournalItem>("{0}.Journal", CKernelMgr.AccountFactory.GetUserCondition("{0}.Account", usr, ignoreAbstractPermission: true), alias),
            Condition.NotExists<CJournalItem>("{0}.Journal", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, ignoreAbstractPermission: true), alias)
            );
        }
        #endregion

        #region GetListAsync

        public static IList<CJournal> GetJournalsList(string xStartDate, string xEndDate, EJournalType xJournalType)
        {
            return CalrenorOther.RunSync(() => GetJournalsListAsync(xStartDate, xEndDate, xJournalType));
        }

        public static Task<IList<CJournal>> GetJournalsListAsync(string xStartDate, string xEndDate, EJournalType xJournalType)
        {
            // The date range and the journal type bitmask are merged into one filter.
            var cnd = Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", xStartDate, xEndDate), Condition.MakeBitMask<EJournalType>("{0}.JournalType", xJournalType), true);
            return CalrenorOther.RunAsyncWithDBISession(s => GetListAsync<CJournal>(s, cnd), true);
        }

        #endregion

        /// <summary>
        /// Determines whether or not xJournal is valid.
        /// </summary>
        /// <param name="xIgnoreHierarchialNo">If true, then do not check conflict of hierarchial order of Journal No.</param>
        /// <returns>Returns the error code. The result may be a combination of different errors listed in JournalError enumeration.</returns>
        public int Validate(bool xIgnoreHierarchialNo, DBSession dbs)
        {
            // The results are combined as bit flags, so more than one error can be reported at
            // once.
            return Validate1(dbs) | Validate2(xIgnoreHierarchialNo);
        }

        public int Validate1(DBSession dbs)
        {
            EJournalError err = EJournalError.None;
            // An empty journal is flagged but still gets checked for a duplicate number.
            if (Items.Count <= 0)
                err |= EJournalError.NoItem;

            try
            {
                //check for exist Doc No
                Validate(dbs, true);
            }
            catch (DocNoExistException)
            {
                err |= EJournalError.RepetitiveJournalNo;
            }
            return (int)err;
        }
        public int Validate2(bool xIgnoreHierarchialNo)
        {
            EJournalError err = EJournalError.None;
            if (!Balanced)
                err |= EJournalError.NotBalanced;
            if (CalrenorOther.Empty(DocDate))
                err |= EJournalError.InvalidDate;

            // Only a calendar entry marked Holiday flags the date. A date with no calendar entry
            // passes.
            CCalendar cl = CCalendarBase.LoadByDate<CCalendar>(DocDate);
            if (cl != null)
            {
                if (cl.Holiday)
                    err |= EJournalError.HolidayDate;
            }

            // Zero and negative numbers are invalid.
            if (DocNo <= 0)
                err |= EJournalError.InvalidJournalNo;

            if (!xIgnoreHierarchialNo)
            {
                err |= HierarchialOrder();
            }

            return (int)err;
        }


        ///<summary>Returns the error message(s) associated with the specified error code(s)</summary>
        ///<param name="xError">Contains the error code(s) of one or more problems occurred while validating a Journal</param>
        ///<returns>Returns the error message(s) associated with the specified error code(s)</returns>
        public static string GetErrorMessage(EJournalError xError)
        {
            // Each set flag adds its own line to the message. The final Trim removes the leading
            // newline.
            string m = "";
            if ((xError & EJournalError.InvalidDate) != 0) m += Environment.NewLine + "تاريخ نامشخص است".Translate();
            if ((xError & EJournalError.HolidayDate) != 0) m += Environment.NewLine + "روز تعطيل".Translate();
            if ((xError & EJournalError.InvalidJournalNo) != 0) m += Environment.NewLine + "شماره مستند نامشخص است".Translate();
            if ((xError & EJournalError.RepetitiveJournalNo) != 0) m += Environment.NewLine + "شماره مستند قبلا ثبت شده است".Translate();
            if ((xError & EJournalError.BackwardHierarchialJournal) != 0) m += Environment.NewLine + "توالي تاريخ با مستند قبل رعايت نشده است".Translate();
            if ((xError & EJournalError.ForwardHierarchialJournal) != 0) m += Environment.NewLine + "توالي تاريخ با مستند بعد رعايت نشده است".Translate();
            if ((xError & EJournalError.InvalidJournalType) != 0) m += Environment.NewLine + "نوع نامعتبر است".Translate();

            if ((xError & EJournalError.NotBalanced) != 0) m += Environment.NewLine + CBookMgr.Instance().JournalTitle + Environment.NewLine + " موازنه نيست".Translate();

            if ((xError & EJournalError.NoItem) != 0) m += Environment.NewLine + "هيچ سطري درج نشده است".Translate();
            return m.Trim();
        }

        public override string DocTypeTitle => CBookMgr.Instance().JournalTitle;

        public override string DocType => "Journal";

        public override bool UserAllowConfirm()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_Journal");
        }

        /// <summary>
        /// Make a copy from selected journal
        /// </summary>
        /// <param name="xFYear">FYear in which journal is exist</param>
        /// <param name="xSourceJournalNo">Journal number to make copy from.</param>
        public static CJournal MakeCopy(CFYear xFYear, int xSourceJournalNo, bool CopyTTMS = false, string extCnd = "")
        {
            if (xSourceJournalNo <= 0)
                throw new CException("شماره نامعتبر است".Translate());

            // The source journal is looked up by number inside the fiscal year's date range,
            // because numbers restart in each year.
            CJournal oj = CPersistable.GetX<CJournal>(Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", xFYear.StartDate, xFYear.EndDate), Condition.MakeNumeric("{0}.GenericDoc.DocNo", xSourceJournalNo, true), extCnd));
            if (oj == null)
                throw new CException("{0} با شماره داده شده يافت نشد".Translate(CBookMgr.Instance().JournalTitle));

            // The copy gets a fresh number and status from GetNewJournal. Only comments, currency,
            // rate and the item lines are carried over.
            CJournal n = CBookMgr.Instance().GetNewJournal(docKind: oj.DocKind);
            n.Comments = oj.Comments;
            n.CurrentCurrency = oj.CurrentCurrency;
            n.CurrencyAgreementRate = oj.CurrencyAgreementRate;

            // local copy of tax document
            List<CTTMSBase> ttms = new List<CTTMSBase>();

            foreach (var item in oj.Items)
            {
                CJournalItem j = n.NewItem();

                // RowNo is set before AddItem, so the copy keeps the source row order instead of
                // appending.
                j.RowNo = item.RowNo;
                j.Account = item.Account;
                j.SubSb = item.SubSb;
                j.Place = item.Place;
                j.Center = item.Center;
                j.Project = item.Project;

                j.CurrentCurrency = item.CurrentCurrency;
                j.DebitCurrencyAmount = item.DebitCurrencyAmount;
                j.CreditCurrencyAmount = item.CreditCurrencyAmount;

                j.Debit = item.Debit;
                j.Credit = item.Credit;

                j.DocRefNo = item.DocRefNo;
                j.Dsc = item.Dsc;
                j.NoTTMS = item.NoTTMS;

                n.AddItem(j);

                // copy attached tax documents
                if (!item.NoTTMS && CopyTTMS && item.TTMS != null)
                {
                    // Source items that share one tax record, identified by the same bill number,
                    // date and amount, share a single new copy. This keeps one tax record per
                    // bill.
                    CTTMSBase add = ttms.FirstOrDefault(c => c.BillNo == item.TTMS.BillNo && c.BillDate == item.TTMS.BillDate && c.Amount == item.TTMS.Amount);
                    if (add == null)
                    {
                        add = CTTMSBase.NewTTMS(item.TTMS.TTMSChapterType);
                        add.FinDoc = n;
                        add.CopyInformationFrom(item.TTMS);
                        ttms.Add(add);
                    }

                    j.TTMSUseType = item.TTMSUseType;
                    j.TTMS = add;
                }
            }

            return n;
        }

        /// <summary>
        /// In addition to tasks of CFinDoc.OnChangeStatus,
        /// if old status is Initial and new status is Confirmed
        /// then check whether or not journal is balanced.
        /// WARNING: do not do any check for TTMS because TTMS items are different
        /// in some kinds of JournalType (i.e. Regular / Closing, Temporary Closing, etc).
        /// TTMS info of Journal Items must be check before confirming the journal.
        /// </summary>
        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);

            // Balance is checked only when a journal moves from Initial to Confirmed.
            if (fromStatus == EDocStatus.Initial && toStatus == EDocStatus.Confirmed)
            {
                if (!Balanced)
                    throw new CException("{0} موازنه نيست".Translate(DocDescription));

                if (JournalType == EJournalType.Regular)
                {
                    if (CBookMgr.Instance().PreventConfirmEmptyTTMS)
                    {
                        // For Regular journals, confirmation can be blocked when an item that can
                        // take a tax record has none and is not marked NoTTMS.
                        if (Items.Any(i => i.CanTTMS && !i.NoTTMS && i.TTMS == null))
                            throw new Exception("اطلاعات معاملات فصلي كامل نیست".Translate());
                    }
                }
            }
        }

        public override string LogSystem => "BOOK";

        public static int GetMaxNo()
        {
            DBSession sess = new DBSession(false, true);

            //Get MinDocDate, MaxDocDate
            var sDocDate = CKernelMgr.Instance().CurrentYear.StartDate;
            var eDocDate = CKernelMgr.Instance().CurrentYear.EndDate;

            string hqlStr = "select j.GenericDoc.DocNo, j.GenericDoc.DocDate from CJournal j";
            hqlStr = hqlStr + " where j.GenericDoc.DocDate between '" + sDocDate + "' and '" + eDocDate + "'";
            hqlStr = hqlStr + " order by j.GenericDoc.DocNo desc";
            IList tmpList = sess.GetList(hqlStr);
            int maxVal = 0;
            if (tmpList.Count > 0)
            {
                // The rows are ordered by DocNo descending, so the first row holds the largest
                // number in the current year. The result is 0 when the year has no journals.
                maxVal = (int)((Array)tmpList[0]).GetValue(0);
            }
            sess.Close();
            return maxVal;
        }
    }
}
