/*
 * Imports spreadsheet rows into tree-shaped master data. For each row it finds or creates the
 * group and subgroup nodes, then matches or creates the leaf the row names. SaveAccounts does this
 * for any ITreeFactory, and SaveSubSb does it for CSubSb records that carry person details. The
 * four wrappers at the end map SubSbExcelItemDto rows onto AccountExcelItemDto and hand them to
 * SaveAccounts with a kernel factory. SaveAccounts and SaveSubSb each load the whole tree list
 * once and append the nodes they save to that in-memory list, so later rows of the same batch
 * match them. Outcomes come back through the errors and rowStatuses out lists, and one alert via
 * CMessengerMgr is shown after the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Static import routines that keep no state between calls; each call works from a tree list it
    /// reads from its factory.
    /// </summary>
    public class AccountExcelHandler
    {
        /// <summary>
        /// Imports rows into the tree of TFactory and returns only the leaves it created, not those
        /// it matched. For each row it resolves a group (root) and an optional subgroup, creating
        /// missing path nodes, and then looks for an existing leaf by name or code. It then either
        /// reports a match or a conflict, or creates a new leaf under the subgroup, or under the
        /// group when there is no subgroup. errors and rowStatuses are assigned first, so callers
        /// get both lists on every path.
        /// </summary>
        public static List<TNode> SaveAccounts<TNode, TFactory>(List<AccountExcelItemDto> items, TFactory factory, out List<string> errors, out List<string> rowStatuses)
           where TNode : class, ITreeNode
           where TFactory : ITreeFactory<TNode>
        {
            errors = new List<string>();
            rowStatuses = new List<string>();
            List<TNode> savedItems = new List<TNode>();

            // Null or empty input ends the call at once with one error and an empty result, and no
            // alert is shown.
            if (items == null || items.Count == 0)
            {
                errors.Add("موردي يافت نشد");
                return savedItems;
            }

            try
            {
                // These counters feed only the closing summary: newCount counts saved leaves,
                // existingCount counts matched leaves and matched group-only rows, and errorCount
                // counts each recorded failure or conflict.
                int newCount = 0, existingCount = 0, errorCount = 0;
                // One query loads every existing node ordered by name, and all lookups below run
                // in memory against this list. The list grows as nodes are saved, so a group
                // created for one row is found again by the next row instead of being created
                // twice.
                IList<TNode> Nodelist = factory.GetTreeList("Order by {0}.Name");
                // Matches a run of digits together with the spaces around it; for a path part
                // written as "12 - Cash" it matches "12 ", which supplies the code and is cut off
                // the front of the name.
                Regex numberRegex = new Regex(@" *([0-9]+) *");

                foreach (AccountExcelItemDto item in items)
                {
                    string status = "";
                    // Row number from the sheet, used to prefix the messages of this row.
                    long ln = item.RowIndex;
                    // root ends as the row's group node and group as its subgroup node. Both stay
                    // null when the row gives no group code and no digit in the group name, and
                    // NewLeaf then receives null as the parent.
                    ITreeNode root = null, group = null;
                    // Holds the message of a failed group or subgroup save; while it is non-empty
                    // the leaf of this row is not created and the row is reported as a group error
                    // instead.
                    string rootError = "";
                    long rootNodeCode = item.GroupCode;
                    try
                    {
                        // The path is processed only for a positive group code or a group name
                        // containing a digit, such as "1 Assets"; a plain "Assets" with code 0
                        // skips the whole path.
                        if (rootNodeCode > 0 || (!item.RootNodeName.Empty() && item.RootNodeName.Any(char.IsDigit)))
                        {
                            // Existing groups are looked up by name with all spaces removed and,
                            // when the factory uses codes, by a code equal to GroupCode; the
                            // subgroup lookup on the next line compares the code as text with
                            // SubNodeCode.
                            root = Nodelist.FirstOrDefault(x => x.IsNode && x.Name.Replace(" ", "").CalrenorEqual((item.RootNodeName?.Replace(" ", "") ?? ""), true) && (!factory.UseCode || x.Code == rootNodeCode));
                            group = Nodelist.FirstOrDefault(x => x.IsNode && x.Name.Replace(" ", "").CalrenorEqual((item.SubNodeName?.Replace(" ", "") ?? ""), true) && (!factory.UseCode || x.Code.ToString() == item.SubNodeCode));
                            // The path is built only when no group was found and the group code,
                            // as text, differs from the row's own leaf code.
                            if (root == null && rootNodeCode.ToString() != item.Code)
                            {
                                // A group cell may hold a whole path split by '>' or '<'. For
                                // example, "1 Assets > 11 Cash" yields the parts "1 Assets" and
                                // "11 Cash", each trimmed and normalized, and empty pieces from
                                // doubled separators are dropped.
                                List<string> rootParts = item.RootNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                foreach (string rootName in rootParts)
                                {
                                    // Each part gets a new node whose parent is the node of the
                                    // previous part, so the parts nest in order; for the first
                                    // part root is still null from the failed lookup.
                                    root = factory.NewNode(root);
                                    TNode newRoot = null;
                                    // With several parts, or with no group code, code and name are
                                    // read from the part text itself; a single part with a given
                                    // group code uses GroupCode and the raw group name in the else
                                    // branch.
                                    if (rootParts.Count > 1 || rootNodeCode == 0)
                                    {
                                        string cleanedRoot = rootName;
                                        Match lnoMatch = numberRegex.Match(cleanedRoot);
                                        if (lnoMatch.Success)
                                        {
                                            // Cuts as many characters as the match is long off the
                                            // front, then strips leading '-' and then leading '_'
                                            // characters. "12 - Cash" becomes "Cash" this way, and
                                            // "-_x" becomes "x", but "_-x" becomes "-x".
                                            cleanedRoot = cleanedRoot.Substring(lnoMatch.Value.Length).Trim();
                                        }
                                        while (cleanedRoot.StartsWith("-"))
                                        {
                                            cleanedRoot = cleanedRoot.Substring(1).Trim();
                                        }
                                        while (cleanedRoot.StartsWith("_"))
                                        {
                                            cleanedRoot = cleanedRoot.Substring(1).Trim();
                                        }
                                        root.Name = cleanedRoot.CalrenorPersianCharNormalization();
                                        root.Code = lnoMatch.Value.Val64();
                                        // If a node with the cleaned name (and, with codes in use,
                                        // the parsed code) already exists, it replaces the new
                                        // node as this level, so importing the same path again
                                        // reuses it and saves nothing.
                                        newRoot = (TNode)Nodelist.FirstOrDefault(x => x.IsNode && x.Name.CalrenorEqual(root.Name?.Replace(" ", ""), true) && (!factory.UseCode || x.Code == root.Code));
                                        if (newRoot != null) root = newRoot;
                                    }
                                    else
                                    {
                                        // A single part with a given code keeps the raw group
                                        // name, unlike the cleaned name of the multi-part branch;
                                        // without codes in use the code is 0.
                                        root.Code = factory.UseCode ? item.GroupCode.Val64() : 0;
                                        root.Name = item.RootNodeName;
                                    }
                                    // Only nodes that did not match are saved and appended to
                                    // Nodelist. Group work sets status only for rows without a
                                    // leaf name, because the leaf outcome below decides the status
                                    // otherwise.
                                    if (newRoot == null && root != null)
                                    {
                                        try
                                        {
                                            root.Save();
                                            Nodelist.Add((TNode)root);
                                            if (item.Name.Empty())
                                                status = "گروه/زيرگروه جديد";
                                        }
                                        catch (Exception expr)
                                        {
                                            // A failed save of a level is recorded, but the loop
                                            // goes on with the next part, whose node gets the
                                            // unsaved node as its parent.
                                            rootError = " ريشه : " + root.CodeName + " ، " + expr.Message + " ";
                                            errors.Add(rootError);
                                            errorCount++;
                                        }
                                    }
                                    else if (newRoot != null && item.Name.Empty())
                                    {
                                        status = "مطابقت داده شد";
                                        existingCount++;
                                    }
                                }
                            }
                            // The subgroup path mirrors the group path and runs only when the
                            // subgroup lookup failed and a subgroup name is given.
                            if (group == null && !item.SubNodeName.Empty())
                            {
                                // A subgroup code equal to the group code in text form means the
                                // subgroup is the group itself. For example, group code 5 with
                                // subgroup code "5" sets group to root and creates nothing.
                                if (rootNodeCode.ToString() != item.SubNodeCode)
                                {
                                    List<string> subParts = item.SubNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                    foreach (string subName in subParts)
                                    {
                                        // The first subgroup part hangs under the resolved group,
                                        // and each later part hangs under the previous subgroup
                                        // part.
                                        group = factory.NewNode((group == null) ? root : group);
                                        TNode newGroup = null;
                                        // Same code and name rules as for the group, with
                                        // SubNodeCode parsed by Val64 in place of GroupCode.
                                        if (subParts.Count > 1 || item.SubNodeCode.Val64() == 0)
                                        {
                                            string cleanedSub = subName;
                                            Match lnoMatch2 = numberRegex.Match(cleanedSub);
                                            if (lnoMatch2.Success)
                                            {
                                                cleanedSub = cleanedSub.Substring(lnoMatch2.Value.Length).Trim();
                                            }
                                            while (cleanedSub.StartsWith("-"))
                                            {
                                                cleanedSub = cleanedSub.Substring(1).Trim();
                                            }
                                            while (cleanedSub.StartsWith("_"))
                                            {
                                                cleanedSub = cleanedSub.Substring(1).Trim();
                                            }

                                            group.Name = cleanedSub.CalrenorPersianCharNormalization();
                                            group.Code = lnoMatch2.Value.Val64();
                                            newGroup = (TNode)Nodelist.FirstOrDefault(x => x.IsNode && x.Name.CalrenorEqual(group.Name?.Replace(" ", ""), true) && (!factory.UseCode || x.Code == group.Code));
                                            if (newGroup != null) group = newGroup;
                                        }
                                        else
                                        {
                                            group.Code = factory.UseCode ? item.SubNodeCode.Val64() : 0;
                                            group.Name = item.SubNodeName;
                                        }
                                        if (newGroup == null && group != null)
                                        {
                                            try
                                            {
                                                group.Save();
                                                Nodelist.Add((TNode)group);
                                                if (item.Name.Empty())
                                                    status = "گروه/زيرگروه جديد";
                                            }
                                            catch (Exception expr2)
                                            {
                                                // rootError is shared with the group path, so a
                                                // failed subgroup save also blocks the leaf of this
                                                // row.
                                                rootError = " زير گروه ريشه : " + group.CodeName + " ، " + expr2.Message + " ";
                                                errors.Add(rootError);
                                                errorCount++;
                                            }
                                        }
                                        else if (newGroup != null && item.Name.Empty())
                                        {
                                            status = "مطابقت داده شد";
                                            existingCount++;
                                        }
                                    }
                                }
                                else
                                {
                                    group = root;
                                }
                            }
                        }
                        // The leaf is handled only when the row names one and no path save failed.
                        // A code-based factory meeting a row without a code passes the row with an
                        // empty status.
                        if (item.Name.Empty() == false && rootError.Empty())
                        {
                            if (!factory.UseCode || !item.Code.Empty())
                            {
                                string comments = item.Comments?.CalrenorPersianCharNormalization();
                                string nature = item.Nature?.CalrenorPersianCharNormalization();
                                string hasSsb = item.HasSubsb?.CalrenorPersianCharNormalization();
                                string hasCenter = item.HasCenter?.CalrenorPersianCharNormalization();
                                string hasProject = item.HasProject?.CalrenorPersianCharNormalization();
                                // Candidate leaves are those whose space-free name equals the row
                                // name or, with codes in use, whose code equals the row code;
                                // item.Name itself keeps its spaces.
                                var accounts = Nodelist?.Where(x => x.IsLeaf && (x.Name.Replace(" ", "").CalrenorEqual(item.Name, true) || (factory.UseCode && !item.Code.Empty() && x.Code.ToString() == item.Code))).ToList();
                                if (accounts?.Count > 0)
                                {
                                    // With codes in use, a candidate with the same code decides
                                    // the outcome. For example, code 101 stored as "Cash" but
                                    // imported as "Bank" gives the name-conflict error, while the
                                    // same name gives a match.
                                    var a = factory.UseCode ? accounts.FirstOrDefault(x => x.Code.ToString() == item.Code) : null;
                                    if (a != null)
                                    {
                                        if (!(a.Name.Replace(" ", "")).CalrenorEqual(item.Name, true))
                                        {
                                            errors.Add($"نام مغاير(كد با نام ديگري '{a?.CodeName}' موجود است) ");
                                            errorCount++;
                                        }
                                        else
                                        {
                                            status = "مطابقت داده شد";
                                            existingCount++;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the candidate was found by name: a different
                                        // code is a code conflict, anything else is a match, and
                                        // without codes in use any name match counts as matched.
                                        TNode tNode = accounts.FirstOrDefault(x => x.Name.Replace(" ", "").CalrenorEqual(item.Name, true));
                                        if (tNode != null && factory.UseCode && tNode.Code.ToString() != item.Code)
                                        {
                                            errors.Add($"كد مغاير(نام با كد ديگري '{tNode?.CodeName}' موجود است)");
                                            errorCount++;
                                        }
                                        else
                                        {
                                            status = "مطابقت داده شد";
                                            existingCount++;
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // The new leaf goes under the subgroup when there is one,
                                        // else under the group; BizRef is cleared, and the code
                                        // comes from the row only when the factory uses codes.
                                        TNode isleaf = (TNode)factory.NewLeaf(group != null ? group : root);
                                        isleaf.BizRef = null;
                                        isleaf.Code = (factory.UseCode ? item.Code.Val64() : 0L);
                                        isleaf.Name = item.Name;
                                        isleaf.Comments = comments;
                                        // Only CAccount leaves get the extra flags, and each is
                                        // set only when its cell is non-empty. A flag is true when
                                        // the cell contains "دارد". A nature cell equal to
                                        // "بدهكار" gives Debit, and any other non-empty value
                                        // gives Credit.
                                        if (isleaf is CAccount)
                                        {
                                            if (!hasCenter.Empty())
                                                (isleaf as CAccount).HasCenter = Convert.ToBoolean(hasCenter?.Contains("دارد") ?? false);
                                            if (!hasSsb.Empty())
                                                (isleaf as CAccount).HasSubSb = Convert.ToBoolean(hasSsb?.Contains("دارد") ?? false);
                                            if (!hasProject.Empty())
                                                (isleaf as CAccount).HasProject = Convert.ToBoolean(hasProject?.Contains("دارد") ?? false);
                                            if (!nature.Empty())
                                                (isleaf as CAccount).Nature = (nature.CalrenorEqual("بدهكار", true) ? EAccountNature.Debit : EAccountNature.Credit);
                                        }

                                        try
                                        {
                                            // Validate runs before Save, so an invalid leaf raises
                                            // into the catch below; only a leaf that saved is
                                            // returned and counted as new.
                                            isleaf.Validate(true);
                                            isleaf.Save();
                                            Nodelist.Add(isleaf);
                                            savedItems.Add(isleaf);
                                            status = "جدید";
                                            newCount++;
                                        }
                                        catch (Exception expr3)
                                        {
                                            // The error status carries the factory's BizTitle, the
                                            // leaf's CodeName and the exception message, and the
                                            // same text goes into errors with the row prefix.
                                            status = "  خطا در ايجاد " + factory.BizTitle + " " + (rootError.Empty() ? "" : $"({rootError})") + $" {isleaf.CodeName} = {expr3.Message} ";
                                            errors.Add($"سطر{ln}: {status}");
                                            errorCount++;
                                        }

                                        // Runs whether or not the save above succeeded, so a leaf
                                        // that failed to save stays in Nodelist and later rows
                                        // with its name or code are reported against it.
                                        Nodelist.Add(isleaf);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        else if (!rootError.Empty())
                        {
                            // A group failure recorded above is counted again here for the row, so
                            // one failed path save adds two entries to errors and two to
                            // errorCount.
                            status = " خطا در ايجاد گروه/زير گروه : " + factory.BizTitle + " " + rootError;
                            errors.Add($"سطر{ln}: {status}");
                            errorCount++;
                        }
                        // Each row that did not throw gets one status line, which stays empty
                        // after the prefix when nothing was decided.
                        string logText = $"سطر{ln}:{status}";
                        rowStatuses.Add(logText);
                    }
                    catch (Exception ex)
                    {
                        // A row that throws is logged and the loop moves on; its status line holds
                        // the message without the row prefix.
                        status = $"خطا در پردازش سطر: {ex.Message}";
                        errors.Add($"سطر{ln}: {status}");
                        errorCount++;
                        rowStatuses.Add(status);
                    }
                }
                // The summary lists only non-zero counters, and when there is any error the alert
                // shows every collected error above it.
                string message = "";
                if (newCount > 0)
                    message += $"تعداد {newCount} {factory.BizTitle} ایجاد شد. ";
                if (existingCount > 0)
                    message += $"تعداد {existingCount} {factory.BizTitle} مطابقت داده شد. ";
                if (errorCount > 0)
                    message += $"تعداد {errorCount} خطا/مغایرت مشاهده شد. ";
                if (errors.Count > 0)
                    CMessengerMgr.Instance().ShowAlert("ثبت با خطا همراه بود:\n" + string.Join("\n", errors) + "\n" + message);
                else
                    CMessengerMgr.Instance().ShowAlert("ثبت شد: " + message);
            }
            catch (Exception ex)
            {
                // A failure outside the row loop, such as loading the tree list, only adds to
                // errors with no alert, and leaves saved before it are still returned.
                errors.Add("خطا: " + ex.Message);
            }
            return savedItems;
        }
        /// <summary>
        /// Imports rows into the CSubSb tree of CKernelMgr.SubSbFactory using the same group,
        /// subgroup and leaf steps as SaveAccounts, with person details on the leaf. Matching works
        /// on first and last name. With updateExisting set, a matched record has contact and bank
        /// fields refreshed from the row and saved. The returned list holds records matched by the
        /// combined check or by code with an agreeing name, as well as new ones.
        /// </summary>
        public static List<CSubSb> SaveSubSb(List<SubSbExcelItemDto> items, ESubSbPersonType personType, out List<string> errors, out List<string> rowStatuses, bool updateExisting = false)
        {
            errors = new List<string>();
            rowStatuses = new List<string>();
            var savedItems = new List<CSubSb>();
            if (items == null || items.Count == 0)
            {
                errors.Add("موردي يافت نشد");
                return savedItems;
            }

            try
            {
                // The factory supplies the tree list, leaf creation and the summary title; the
                // path lookups read CKernelMgr.SubSbFactory.UseCode directly.
                var factory = CKernelMgr.SubSbFactory;
                IList<CSubSb> nodeList = factory.GetTreeList("Order by {0}.Name");
                Regex numberRegex = new Regex(@" *([0-9]+) *");
                Dictionary<string, ITreeNode> groupCache = new Dictionary<string, ITreeNode>();

                int newCount = 0, existingCount = 0, errorCount = 0;

                foreach (var item in items)
                {
                    int ln = item.RowIndex;
                    string status = "";
                    try
                    {
                        long rootNodeCode = 0;
                        // A missing or non-numeric group code leaves rootNodeCode at 0. For
                        // example, "A1" gives 0, which sends even a single-part group down the
                        // branch that reads the code from the text.
                        long.TryParse(item.RootCodeStr?.Trim(), out rootNodeCode);

                        // Names are trimmed and normalized once here, before every comparison;
                        // code and subgroup code are only trimmed and may stay null.
                        var rootNodeName = (item.RootName ?? "").Trim().CalrenorPersianCharNormalization();
                        var subNodeCode = item.SubNodeCodeStr?.Trim();
                        var subNodeName = (item.SubNodeName ?? "").Trim().CalrenorPersianCharNormalization();
                        var code = item.Code?.Trim();
                        var name = (item.Name ?? "").Trim().CalrenorPersianCharNormalization();
                        ITreeNode root = null, group = null;
                        string errorDetail = "";
                        // Same gate as in SaveAccounts: a positive group code or a digit in the
                        // group name.
                        if (rootNodeCode > 0 || (!rootNodeName.Empty() && rootNodeName.Any(char.IsDigit)))
                        {
                            root = nodeList.FirstOrDefault(x => x.IsNode && x.Name.Replace(" ", "").CalrenorEqual((rootNodeName?.Replace(" ", "") ?? ""), true) && (!factory.UseCode || x.Code == rootNodeCode));
                            group = nodeList.FirstOrDefault(x => x.IsNode && x.Name.Replace(" ", "").CalrenorEqual((subNodeName?.Replace(" ", "") ?? ""), true) && (!factory.UseCode || x.Code.ToString() == subNodeCode));

                            if (root == null && rootNodeCode.ToString() != code)
                            {
                                var rootParts = rootNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                foreach (var rootName in rootParts)
                                {
                                    // newRoot is created under the node of the previous part;
                                    // after saving or matching, it becomes root for the next part
                                    // at the end of the loop.
                                    var newRoot = factory.NewNode(root) as CSubSb;
                                    CSubSb existingRoot = null;
                                    if (rootParts.Count > 1 || rootNodeCode == 0)
                                    {
                                        string cleanedRoot = rootName;
                                        var lnoMatch = numberRegex.Match(cleanedRoot);
                                        if (lnoMatch.Success)
                                            cleanedRoot = cleanedRoot.Substring(lnoMatch.Value.Length).Trim();
                                        while (cleanedRoot.StartsWith("-"))
                                            cleanedRoot = cleanedRoot.Substring(1).Trim();
                                        while (cleanedRoot.StartsWith("_"))
                                            cleanedRoot = cleanedRoot.Substring(1).Trim();

                                        newRoot.Name = cleanedRoot.CalrenorPersianCharNormalization();
                                        newRoot.Code = lnoMatch.Value.Val64();
                                        existingRoot = (CSubSb)nodeList.FirstOrDefault(x => x.IsNode && x.Name.CalrenorEqual(newRoot.Name?.Replace(" ", ""), true) && (!CKernelMgr.SubSbFactory.UseCode || x.Code == newRoot.Code));
                                        if (existingRoot != null) newRoot = existingRoot;
                                    }
                                    else
                                    {
                                        newRoot.Code = CKernelMgr.SubSbFactory.UseCode ? rootNodeCode.Val64() : 0;
                                        newRoot.Name = rootNodeName;
                                    }
                                    if (existingRoot == null && newRoot != null)
                                    {
                                        try
                                        {
                                            newRoot.Save();
                                            nodeList.Add(newRoot);
                                            if (newRoot != null)
                                                groupCache[newRoot.Name] = newRoot;
                                            if (name.Empty())
                                                status = "گروه/زيرگروه جديد";
                                        }
                                        catch (Exception ex)
                                        {
                                            // errorDetail plays the role of rootError: once set,
                                            // it blocks the leaf and turns the row into a group
                                            // error below.
                                            errorDetail = " ريشه : " + newRoot.CodeName + " ، " + ex.Message + " ";
                                            if (!errors.Contains(errorDetail))
                                                errors.Add($"سطر{ln}:{errorDetail}");
                                            errorCount++;
                                        }
                                    }
                                    else if (existingRoot != null && name.Empty())
                                    {
                                        status = "مطابقت داده شد";
                                        existingCount++;
                                    }
                                    root = newRoot;
                                }
                            }

                            if (group == null && !subNodeName.Empty())
                            {
                                // A subgroup code equal to the group code in text form reuses the
                                // group node; with rootNodeCode 0 from a failed parse, a subgroup
                                // code "0" also takes this branch.
                                if (rootNodeCode.ToString() != subNodeCode)
                                {
                                    var subParts = subNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                    foreach (var gName in subParts)
                                    {
                                        var newGroup = factory.NewNode(group == null ? root : group) as CSubSb;
                                        CSubSb existingGroup = null;

                                        if (subParts.Count > 1 || subNodeCode.Val64() == 0)
                                        {
                                            string cleanedSub = gName;
                                            var lnoMatch = numberRegex.Match(cleanedSub);
                                            if (lnoMatch.Success)
                                                cleanedSub = cleanedSub.Substring(lnoMatch.Value.Length).Trim();
                                            while (cleanedSub.StartsWith("-"))
                                                cleanedSub = cleanedSub.Substring(1).Trim();
                                            while (cleanedSub.StartsWith("_"))
                                                cleanedSub = cleanedSub.Substring(1).Trim();

                                            newGroup.Name = cleanedSub.CalrenorPersianCharNormalization();
                                            newGroup.Code = lnoMatch.Value.Val64();
                                            existingGroup = (CSubSb)nodeList.FirstOrDefault(x => x.IsNode && x.Name.CalrenorEqual(newGroup.Name?.Replace(" ", ""), true) && (!CKernelMgr.SubSbFactory.UseCode || x.Code == newGroup.Code));
                                            if (existingGroup != null) newGroup = existingGroup;
                                        }
                                        else
                                        {
                                            newGroup.Code = CKernelMgr.SubSbFactory.UseCode ? subNodeCode.Val64() : 0;
                                            newGroup.Name = subNodeName;
                                        }
                                        if (existingGroup == null && newGroup != null)
                                        {
                                            try
                                            {
                                                newGroup.Save();
                                                nodeList.Add(newGroup);
                                                if (newGroup != null)
                                                    groupCache[newGroup.CodeName] = newGroup;
                                                if (name.Empty())
                                                    status = "گروه/زيرگروه جديد";
                                            }
                                            catch (Exception ex)
                                            {
                                                errorDetail = " زير گروه ريشه : " + newGroup.CodeName + " ، " + ex.Message + " ";
                                                if (!errors.Contains(errorDetail))
                                                    errors.Add($"سطر{ln}:{errorDetail}");
                                                errorCount++;
                                            }
                                        }
                                        else if (existingGroup != null && name.Empty())
                                        {
                                            // A matched subgroup sets the status for group-only
                                            // rows but, unlike the group path, does not add to
                                            // existingCount.
                                            status = "مطابقت داده شد";
                                        }
                                        // The subgroup node of this part, new or matched, becomes
                                        // the parent of the next part.
                                        group = newGroup;
                                    }
                                }
                                else
                                {
                                    group = root;
                                }
                            }
                        }

                        if (name.Empty() == false && errorDetail.Empty() == true)
                        {
                            // Same gate as SaveAccounts: a named row with no path error, and a
                            // code when the factory uses codes.
                            if (!factory.UseCode || !code.Empty())
                            {
                                var fName = item.FName?.Trim().CalrenorPersianCharNormalization();
                                var lName = item.LName?.Trim().CalrenorPersianCharNormalization();
                                var comments = item.Comments;
                                var bdcno = item.BDCNO;
                                var ibno = item.IBNO;
                                var ssn = item.SSN;
                                var eco = item.EcoCode;
                                var city = item.City;
                                var postalCode = item.PostalCode;
                                var address = item.Address;
                                var tel = item.Tel;
                                var fax = item.Fax;
                                var mobile = item.Mobile;
                                var email = item.Email;
                                // Two keys are built: first plus last name with all spaces
                                // removed, and the first name alone without spaces. With lName
                                // null or empty, both keys are the same.
                                var fileFNameLName = (fName + lName).Replace(" ", "");
                                var fileFName = fName.Replace(" ", "");
                                // Candidates are leaves whose space-free stored name equals either
                                // key or, with codes in use, whose code equals the row code.
                                var accounts = nodeList?.Where(x => x.IsLeaf && (x.Name?.Replace(" ", "") == fileFNameLName || x.Name?.Replace(" ", "") == fileFName || (factory.UseCode && !code.Empty() && x.Code.ToString() == code))).ToList();
                                if (accounts?.Count > 0)
                                {
                                    // First choice is a candidate whose name matches the full
                                    // name, the name with pay info, or the first name, and whose
                                    // code also matches when codes are in use.
                                    CSubSb match1 = accounts.FirstOrDefault(x => (x.Name.Replace(" ", "").CalrenorEqual(fileFNameLName, true) || (x.NameWithPayInfo?.Replace(" ", "").CalrenorEqual(fileFNameLName, true) ?? false) || x.Name.Replace(" ", "") == fileFName) && (!factory.UseCode || x.Code.ToString() == code));
                                    if (match1 != null)
                                    {
                                        var errorMessage = "";
                                        // If the matched record's path display text does not
                                        // contain the group's name, the status gets a
                                        // different-path note, but the record still counts as
                                        // matched.
                                        if (!match1.PathDisplayName.Contains(root?.Name ?? ""))
                                            errorMessage += " (مسير متفاوت) ";
                                        errorMessage += "مطابقت داده شد";
                                        status = errorMessage;
                                        existingCount++;

                                        // updateExisting refreshes six fields: Mobile, Tel,
                                        // PostalCode, Address, IBNO and BDCNO, each through
                                        // IfEmpty with the stored value as fallback. Other row
                                        // fields are ignored here, and a failed save is reported
                                        // while the row stays counted as matched.
                                        if (updateExisting)
                                        {
                                            try
                                            {
                                                match1.Mobile = mobile.IfEmpty(match1.Mobile);
                                                match1.Tel = tel.IfEmpty(match1.Tel);
                                                match1.PostalCode = postalCode.IfEmpty(match1.PostalCode);
                                                match1.Address = address.IfEmpty(match1.Address);
                                                match1.IBNO = ibno.IfEmpty(match1.IBNO);
                                                match1.BDCNO = bdcno.IfEmpty(match1.BDCNO);

                                                match1.Save();
                                                savedItems.Add(match1);
                                            }
                                            catch (Exception ex)
                                            {
                                                var bdcMsg = $"سطر{ln}:خطا در بروزرسانی {match1.CodeName} = {ex.Message}";
                                                errors.Add(bdcMsg);
                                                errorCount++;
                                            }
                                        }
                                        else
                                        {
                                            savedItems.Add(match1);
                                        }
                                    }
                                    else
                                    {
                                        // Without a combined match, a record with the same code
                                        // decides: a name unlike both keys and the pay-info name
                                        // is a name conflict. That conflict goes into the status
                                        // and errorCount but not into errors.
                                        CSubSb match2 = factory.UseCode ? accounts?.FirstOrDefault(x => x.Code.ToString() == code) : null;
                                        if (match2 != null)
                                        {
                                            if (!match2.Name.Replace(" ", "").CalrenorEqual(fileFNameLName, true) && !match2.Name.Replace(" ", "").CalrenorEqual(fileFName, true) && !match2.NameWithPayInfo.Replace(" ", "").CalrenorEqual(fileFNameLName, true))
                                            {
                                                status = "نام مغاير(كد با نام ديگري '" + (match2 != null ? match2.CodeName : null) + "' موجود است)";
                                                errorCount++;
                                            }
                                            else
                                            {
                                                status = "مطابقت داده شد";
                                                existingCount++;
                                                savedItems.Add(match2);
                                            }
                                        }
                                        else
                                        {
                                            // Last, a record with the same full name but another
                                            // code is a code conflict; any other remaining
                                            // candidate counts as matched without being added to
                                            // savedItems.
                                            CSubSb match3 = accounts?.FirstOrDefault(x => x.Name.Replace(" ", "").CalrenorEqual(fileFNameLName, true));
                                            if (match3 != null && match3.Code.ToString() != code)
                                            {
                                                status = $"كد مغاير(نام با كد ديگري '{match3?.CodeName}' موجود است)";
                                                errorCount++;
                                            }
                                            else
                                            {
                                                status = "مطابقت داده شد";
                                                existingCount++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // The new record goes under the subgroup, or under the
                                        // group when there is none. For ESubSbPersonType.Real,
                                        // fName "A" and lName "B" give Name "A B" and FName/LName
                                        // are stored as well; for other types only the first name
                                        // becomes Name.
                                        CSubSb subSb = (factory.NewLeaf(group ?? root) as CSubSb);
                                        subSb.BizRef = null;
                                        subSb.PersonType = personType;
                                        subSb.Code = (factory.UseCode ? code.Val64() : 0L);
                                        if (personType == ESubSbPersonType.Real)
                                        {
                                            subSb.FName = fName;
                                            subSb.LName = lName;
                                            subSb.Name = (fName + " " + lName).Trim();
                                        }
                                        else
                                        {
                                            subSb.Name = fName.Trim();
                                        }

                                        subSb.IBNO = ibno;
                                        subSb.BDCNO = bdcno;
                                        subSb.SSN = ssn;
                                        subSb.EcoCode = eco;
                                        subSb.City = city;
                                        subSb.PostalCode = postalCode;
                                        subSb.Address = address;
                                        subSb.Tel = tel;
                                        subSb.Mobile = mobile;
                                        subSb.Fax = fax;
                                        subSb.Email = email;
                                        subSb.Comments = comments;

                                        // Only after Save succeeds is the record counted, returned
                                        // and appended to nodeList, so a record that failed is not
                                        // matched by later rows.
                                        subSb.Save();

                                        status = "جديد";
                                        newCount++;
                                        savedItems.Add(subSb);
                                        nodeList.Add(subSb);
                                    }
                                    catch (Exception ex1)
                                    {
                                        var str = $"سطر {ln}:خطا در ايجاد تفصيلي {(errorDetail.Empty() ? "" : "(" + errorDetail + ")")} {ex1.Message}";
                                        errors.Add(str);
                                        errorCount++;
                                    }
                                }
                            }
                        }
                        else if (!errorDetail.Empty())
                        {
                            status = " خطا در ايجاد گروه/زير گروه : " + errorDetail;
                            errors.Add($"سطر {ln}:{status}");
                            errorCount++;
                        }

                        // The status gets a trailing ';' only when one was set, so a row with
                        // nothing to report logs just "سطر7:" for row 7.
                        var logMessage = $"سطر{ln}:{(!status.Empty() ? status + ";" : "")}";
                        rowStatuses.Add(logMessage);
                    }
                    catch (Exception ex)
                    {
                        // A row that throws adds only to errors, not to rowStatuses, so
                        // rowStatuses can have fewer entries than items.
                        errors.Add($"سطر {ln}:خطا {ex.Message}");
                        errorCount++;
                    }
                }

                // The summary lists only non-zero counters and is appended after the joined errors
                // when there are any.
                string message = "";
                if (newCount > 0)
                    message += $" تعداد {newCount}{factory.BizTitle} ايجاد (رنگ سبز) شد. ";
                if (existingCount > 0)
                    message += $" تعداد {existingCount} {factory.BizTitle} تطبيق داده شد. ";
                if (errorCount > 0)
                    message += $" تعداد {errorCount} خطا/مغايرت در فايل مشاهده شد. ";
                if (errors.Count > 0)
                    CMessengerMgr.Instance().ShowAlert("ثبت با خطا همراه بود : " + string.Join("\n", errors) + string.Join("\n", new[] { message }));
                else
                    CMessengerMgr.Instance().ShowAlert("ثبت شد : " + string.Join("\n", new[] { message }));
            }
            catch (Exception ex)
            {
                // A failure outside the row loop only adds to errors, with no alert, and records
                // collected before it are still returned.
                errors.Add("خطا: " + ex.Message);
            }
            return savedItems;
        }

        /// <summary>
        /// Rows read in the web part's form (group code and name, subgroup code and name, code, name, comments) saved
        /// into the accounts', places', projects' or centers' tree through SaveAccounts.
        /// </summary>
        public static List<CAccount> SaveAccount(List<SubSbExcelItemDto> items, out List<string> errors, out List<string> rowStatuses)
            => SaveAccounts<CAccount, ITreeFactory<CAccount>>(toAccountItems(items), CKernelMgr.AccountFactory, out errors, out rowStatuses);

        /// <summary>
        /// Like SaveAccount, these wrappers route converted rows to the place, project and center
        /// factories and return only the nodes that were newly created.
        /// </summary>
        public static List<CPlace> SavePlace(List<SubSbExcelItemDto> items, out List<string> errors, out List<string> rowStatuses)
            => SaveAccounts<CPlace, ITreeFactory<CPlace>>(toAccountItems(items), CKernelMgr.PlaceFactory, out errors, out rowStatuses);

        public static List<CProject> SaveProject(List<SubSbExcelItemDto> items, out List<string> errors, out List<string> rowStatuses)
            => SaveAccounts<CProject, ITreeFactory<CProject>>(toAccountItems(items), CKernelMgr.ProjectFactory, out errors, out rowStatuses);

        public static List<CCenter> SaveCenter(List<SubSbExcelItemDto> items, out List<string> errors, out List<string> rowStatuses)
            => SaveAccounts<CCenter, ITreeFactory<CCenter>>(toAccountItems(items), CKernelMgr.CenterFactory, out errors, out rowStatuses);

        /// <summary>
        /// Copies row fields one by one. A RootCodeStr that does not parse as long becomes
        /// GroupCode 0, and null input gives null, which SaveAccounts reports as no items. Nature
        /// and the Has flags are not set here, so they keep their initial values in each
        /// AccountExcelItemDto.
        /// </summary>
        private static List<AccountExcelItemDto> toAccountItems(List<SubSbExcelItemDto> items)
            => items?.Select(i => new AccountExcelItemDto
            {
                RowIndex = i.RowIndex, GroupCode = long.TryParse(i.RootCodeStr, out var g) ? g : 0, RootNodeName = i.RootName,
                SubNodeCode = i.SubNodeCodeStr, SubNodeName = i.SubNodeName, Code = i.Code, Name = i.Name, Comments = i.Comments
            }).ToList();
    }
}
