/*
 * Imports goods rows read from a spreadsheet into the goods tree. For each GoodExcelItemDto it
 * finds or creates the root and subgroup nodes, then either matches an existing leaf by name or
 * code or creates a new good with its unit. All lookups run against one tree list loaded at the
 * start. Each node or leaf made during the run is appended to that list, so later rows in the same
 * batch find what earlier rows created. A failure in one row is recorded and the loop continues.
 * Save returns the matched or created goods, fills an error list and a status line per row, and
 * shows a summary alert through CMessengerMgr.
 */
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Tree;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Solvorio.Good
{
    public class GoodExcelHandler
    {
        /// <summary>
        /// Both out lists are assigned before anything else, so callers can read them even after an
        /// empty input or a caught failure. The returned list receives only goods matched to or
        /// created for a row.
        /// </summary>
        public static List<CGood> Save(List<GoodExcelItemDto> items, IGoodFactory factory, out List<string> errors, out List<string> rowStatuses)
        {
            errors = new List<string>();
            rowStatuses = new List<string>();
            List<CGood> result = new List<CGood>();
            // A null or empty input yields a single error and an empty result, and no alert is
            // shown.
            if (items == null || items.Count == 0)
            {
                errors.Add("موردي يافت نشد");
                return result;
            }
            try
            {             
                // These counters feed only the summary message built after the loop.
                int createdCount = 0;
                int matchedCount = 0;
                int errorCount = 0;
                // The tree list is loaded once, sorted by name. FirstOrDefault lookups below take
                // the first match in that order, with nodes added during the run at the end.
                var trees = factory.GetTreeList("Order by {0}.Name", true);
                // The pattern captures a leading run of digits together with the spaces around it.
                // For example, "12 Tools" matches "12 ", which is then cut from the name and used
                // as the node code.
                var firstStrNumRegExp = new Regex(@"^ *([0-9]+) *");
                // This cache maps unit names to units for this call only, so each unit name is
                // queried or created once per import rather than once per row.
                var units = new Dictionary<string, CGoodUnit>();
                foreach (var item in items)
                {
                    string rowStatus = "";
                    var rowIndex = item.RowIndex;
                    IGoodNode root = null;
                    IGoodNode group = null;
                    string strError = "";
                    // GroupCode1 is the root code. It is compared with node codes directly and, as
                    // text, with the good and subgroup codes.
                    var rootNodeCode = item.GroupCode1;
                    try
                    {
                        // چک اینکه ریشه ای وجود داشته است یا نه
                        if (item.GroupCode1 > 0 || !CalrenorOther.Empty(item.RootNodeName) && item.RootNodeName.Any(c => char.IsDigit(c)))
                        {
                            // The root lookup ignores all spaces in both names. With
                            // factory.UseCode, the node's code must also equal GroupCode1;
                            // otherwise the name alone decides.
                            root = trees.FirstOrDefault(x =>
                            {
                                if (x.IsNode)
                                {
                                    //اگه کد دار بود با کد و در غیر اینصورت با فقط نام
                                    if (x.Name.Replace(" ", "").CalrenorEqual($"{item.RootNodeName?.Replace(" ", "")}", true))
                                    {
                                        return !factory.UseCode ? true : x.Code == rootNodeCode;
                                    }
                                }
                                return false;
                            });
                            // The subgroup is searched across all nodes, not only under the found
                            // root. When codes are in use, SubNodeCode is compared as text. A row
                            // failing the root condition above skips this step too, so it leaves
                            // both root and group null.
                            group = trees.FirstOrDefault(x =>
                            {
                                if (x.IsNode)
                                {
                                    if (x.Name.Replace(" ", "").CalrenorEqual($"{item.SubNodeName?.Replace(" ", "")}", true))
                                    {
                                        return !factory.UseCode ? true : x.Code.ToString() == item.SubNodeCode;
                                    }
                                }
                                return false;
                            });

                            // A missing root is built unless the root code equals the good code as
                            // text; in that case root stays null.
                            if (root == null && rootNodeCode.ToString() != item.GoodCode)
                            {
                                //اگر روت ساخته نشده بود بگرد یا بساز و در گروه 1 قرار بده
                                var rootNames = item.RootNodeName.Split(new char[] { '>', '<' }).Where(x => !CalrenorOther.Empty(x)).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                // Each part of the name split on '>' or '<' becomes one level,
                                // created under the previous one. For example, "10 Tools > 11 Hand
                                // tools" gives a node Tools with a child Hand tools.
                                foreach (var rootName in rootNames)
                                {
                                    // NewNode receives the previous part's node, or the existing
                                    // node that replaced it. The first part gets null, since root
                                    // is null on entry.
                                    root = factory.NewNode(root);
                                    IGoodNode root2 = null;
                                    // A code prefix is parsed from the name only when the cell
                                    // holds a path or the row has no root code. A single name with
                                    // a code keeps the cell text as its name and takes GroupCode1
                                    // as its code.
                                    if ((rootNames.Count > 1 || rootNodeCode == 0))
                                    {
                                        //چک عددی بودن ابتدای نام همراه با - ./
                                        var name = rootName;
                                        var match = firstStrNumRegExp.Match(name);
                                        if (match.Success)
                                            name = name.Substring(match.Value.Length).Trim();
                                        // Dashes and underscores left after the number are
                                        // stripped. For example, "12 - Tools" loses "12 ", becomes
                                        // "- Tools", and ends as "Tools".
                                        while (name.StartsWith("-"))
                                            name = name.Substring(1).Trim();
                                        while (name.StartsWith("_"))
                                            name = name.Substring(1).Trim();
                                        root.Name = name.CalrenorPersianCharNormalization();
                                        // The matched prefix, spaces included, is handed to Val64
                                        // as the node code.
                                        root.Code = CalrenorOther.Val64(match.Value);
                                        //چک وجودی بودن روت
                                        root2 = trees.FirstOrDefault(x =>
                                        {
                                            if (x.IsNode)
                                            {
                                                //اگه کد دار بود با کد و در غیر اینصورت با فقط نام
                                                if (x.Name.Replace(" ", "").CalrenorEqual($"{root.Name?.Replace(" ", "")}", true))
                                                {
                                                    return !factory.UseCode ? true : x.Code == root.Code;
                                                }
                                            }
                                            return false;
                                        });
                                        if (root2 != null)
                                            root = root2;
                                    }
                                    else
                                    {
                                        // Without codes, the node code is forced to 0.
                                        root.Code = factory.UseCode ? CalrenorOther.Val64(rootNodeCode) : 0;
                                        root.Name = item.RootNodeName;
                                    }
                                    // Only nodes not already in the tree are saved and added to
                                    // it. A save failure is recorded but does not set strError, so
                                    // the good on this row is still processed.
                                    if (root2 == null && root != null)
                                    {
                                        try
                                        {
                                            root.Save();
                                            trees.Add(root);
                                            if (CalrenorOther.Empty(item.Name))
                                                rowStatus = "گروه/زيرگروه جديد";
                                        }
                                        catch (Exception e)
                                        {
                                            errors.Add($" ريشه : {root.CodeName} ، {e.Message} ");
                                            errorCount++;
                                        }
                                    }
                                    else
                                    {
                                        // A reused node counts as matched only on rows that
                                        // describe a group alone, with no good name; good rows get
                                        // their status later.
                                        if (root2 != null && CalrenorOther.Empty(item.Name))
                                        {
                                            rowStatus = "مطابقت داده شد";
                                            matchedCount++;
                                        }
                                    }
                                }
                            }
                            // Subgroups are built only when the lookup failed and a subgroup name
                            // is given.
                            if (group == null && !CalrenorOther.Empty(item.SubNodeName))
                            {
                                // When the subgroup code equals the root code as text, the root
                                // itself serves as the group (else branch).
                                if (rootNodeCode.ToString() != item.SubNodeCode)
                                {
                                    var groupNames = item.SubNodeName.Split(new char[] { '>', '<' }).Where(x => !CalrenorOther.Empty(x)).Select(x => x.Trim().CalrenorPersianCharNormalization()).ToList();
                                    foreach (var subNodeName in groupNames)
                                    {
                                        // The first subgroup part is created under the root, and
                                        // each later part under the previous one.
                                        group = factory.NewNode(group == null ? root : group);
                                        IGoodNode group2 = null;
                                        // As with roots, a code prefix is parsed from the name
                                        // only for a path or when Val64 of SubNodeCode is 0.
                                        if ((groupNames.Count > 1 || CalrenorOther.Val64(item.SubNodeCode) == 0))
                                        {
                                            //چک عددی بودن ابتدای نام همراه با - ./
                                            var name = subNodeName;
                                            var match = firstStrNumRegExp.Match(name);
                                            if (match.Success)
                                                name = name.Substring(match.Value.Length).Trim();
                                            while (name.StartsWith("-"))
                                                name = name.Substring(1).Trim();
                                            while (name.StartsWith("_"))
                                                name = name.Substring(1).Trim();
                                            group.Name = name.CalrenorPersianCharNormalization();
                                            group.Code = CalrenorOther.Val64(match.Value);
                                            //چک وجودی بودن گروه
                                            group2 = trees.FirstOrDefault(x =>
                                            {
                                                if (x.IsNode)
                                                {
                                                    //اگه کد دار بود با کد و در غیر اینصورت با فقط نام
                                                    if (x.Name.Replace(" ", "").CalrenorEqual($"{group.Name?.Replace(" ", "")}", true))
                                                    {
                                                        return !factory.UseCode ? true : x.Code == group.Code;
                                                    }
                                                }
                                                return false;
                                            });
                                            if (group2 != null)
                                                group = group2;
                                        }
                                        else
                                        {
                                            group.Code = factory.UseCode ? CalrenorOther.Val64(item.SubNodeCode) : 0;
                                            group.Name = item.SubNodeName;
                                        }
                                        if (group2 == null && group != null)
                                        {
                                            try
                                            {
                                                group.Save();
                                                // Adding the saved subgroup lets later rows naming
                                                // the same subgroup find it instead of creating it
                                                // again.
                                                trees.Add(group);
                                                if (CalrenorOther.Empty(item.Name))
                                                    rowStatus = "گروه/زيرگروه جديد";
                                            }
                                            catch (Exception e)
                                            {
                                                // A subgroup save failure sets strError. That stops
                                                // the good from being created and adds a group error
                                                // for the row after the good section.
                                                strError = $" زير گروه ريشه : {group.CodeName} ، {e.Message} ";
                                                if (!errors.Contains(strError))
                                                    errors.Add(string.Format(@"سطر{0}:{1}", rowIndex, strError));
                                                errorCount++;
                                            }
                                        }
                                        else
                                        {
                                            if (group2 != null && CalrenorOther.Empty(item.Name))
                                            {
                                                rowStatus = "مطابقت داده شد";
                                                matchedCount++;
                                            }
                                        }
                                    }
                                }
                                else
                                    group = root;
                            }
                        }
                        //کالا 
                        if (!CalrenorOther.Empty(item.Name) && CalrenorOther.Empty(strError))
                        {
                            //اگر کد دار است و شماره کالای چک شده قبلی با این شماره دلخواه یکی نبود نا نیازی به چک نداریم 
                            if (!factory.UseCode || !CalrenorOther.Empty(item.GoodCode))
                            {
                                // When codes are in use and the good code is empty, this block is
                                // skipped and the row ends with an empty status. Candidates are
                                // leaves whose space-free name matches, or, with codes, whose code
                                // text equals GoodCode.
                                var goods = trees?.Where(x => x.IsLeaf &&
                                                                    (x.Name.Replace(" ", "").CalrenorEqual(item.Name.Replace(" ", ""), true) ||
                                                                        (factory.UseCode && !CalrenorOther.Empty(item.GoodCode) && x.Code.ToString() == item.GoodCode))).ToList();
                                // Any candidate means no new good is created, and a code hit takes
                                // priority over a name hit.
                                if (goods?.Count > 0)
                                {
                                    if (factory.UseCode && goods.Any(x => x.Code.ToString() == item.GoodCode))
                                    {
                                        var goodByCode = goods.FirstOrDefault(x => x.Code.ToString() == item.GoodCode);
                                        // The same code under another name is a conflict. It is
                                        // reported in the row status and counted, but it is not
                                        // added to errors.
                                        if (goodByCode != null && !goodByCode.Name.Replace(" ", "").CalrenorEqual(item.Name.Replace(" ", ""), true))
                                        {
                                            rowStatus = $"نام مغاير(كد با نام ديگري '{goodByCode?.CodeName}' موجود است)";
                                            errorCount++;
                                        }
                                        else
                                        {
                                            rowStatus = "مطابقت داده شد";
                                            matchedCount++;
                                            // Matched goods are returned as their BizRef cast to
                                            // CGood.
                                            result.Add((CGood)goodByCode.BizRef);
                                        }
                                    }
                                    else
                                    {
                                        // This branch is reached only when no candidate carries
                                        // the row's code, so every candidate here is a name hit.
                                        var goodByName = goods?.FirstOrDefault(x => x.Name.Replace(" ", "").CalrenorEqual(item.Name.Replace(" ", ""), true));
                                        // A name hit with a different code is a code conflict when
                                        // codes are in use; otherwise the name hit is matched.
                                        if (goodByName != null && factory.UseCode && goodByName.Code.ToString() != item.GoodCode)
                                        {
                                            rowStatus = $"كد مغاير(نام با كد ديگري '{goodByName?.CodeName}' موجود است)";
                                            errorCount++;
                                        }
                                        else
                                        {
                                            rowStatus = "مطابقت داده شد";
                                            matchedCount++;
                                            result.Add((CGood)goodByName?.BizRef);
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // TryGetValue throws on a null key, so a row with an empty
                                        // unit cell falls into the catch below and is reported as
                                        // an error.
                                        if (!units.TryGetValue(item.UnitName, out CGoodUnit unit))
                                        {
                                            // Units are matched by name through a database query
                                            // and cached only when found.
                                            unit = CPersistable.Get<CGoodUnit>(Condition.Make("{0}.Name", item.UnitName));
                                            if (unit != null)
                                            {
                                                units.Add(item.UnitName, unit);
                                            }
                                        }
                                        // An unknown unit is created and saved before the good, so
                                        // it stays even if the good later fails.
                                        if (unit == null)
                                        {
                                            unit = new CGoodUnit()
                                            {
                                                Name = item.UnitName
                                            };
                                            unit.Save();
                                            units.Add(item.UnitName, unit);
                                        }
                                        // The new leaf goes under the subgroup when there is one,
                                        // otherwise under the root.
                                        var good = factory.NewLeaf(group ?? root);
                                        var goodBiz = factory.NewBiz(good);
                                        goodBiz.Name = item.Name;
                                        // The code is written to both the business object and the
                                        // tree leaf; without codes, both get 0.
                                        goodBiz.Code = factory.UseCode ? CalrenorOther.Val64(item.GoodCode) : 0;
                                        good.Code = factory.UseCode ? CalrenorOther.Val64(item.GoodCode) : 0;
                                        goodBiz.Unit = unit;
                                        goodBiz.TechnicalCode = item.TechnicalCode;
                                        goodBiz.Brand = item.Brand;
                                        goodBiz.Comments = item.Comments;
                                        goodBiz.IranCode = item.IranCode;
                                        // An empty tax cell leaves HasTax unset. Any other text
                                        // sets it true only when it matches "دارد".
                                        if (!CalrenorOther.Empty(item.HasTax))
                                            goodBiz.HasTax = Convert.ToBoolean(item.HasTax.CalrenorEqual("دارد", true));

                                        good.BizRef = goodBiz;
                                        try
                                        {
                                            // Validate runs before any save, and the business
                                            // object is saved before the leaf that refers to it.
                                            good.Validate(true);
                                            goodBiz.Save();
                                            good.Save();
                                            rowStatus = "جدید";
                                            createdCount++;
                                            result.Add((CGood)goodBiz);
                                        }
                                        catch (Exception e)
                                        {
                                            rowStatus = $"  خطا در ايجاد {factory.BizTitle} {(CalrenorOther.Empty(strError) ? "" : "(" + strError + ")")} {good.CodeName} = {e.Message} ";
                                            errors.Add(string.Format(@"سطر{0}: {1}", rowIndex, rowStatus));
                                            errorCount++;
                                        }
                                        // The leaf is appended to the tree list whether or not the
                                        // save succeeded, so later rows with the same name find it
                                        // as a candidate.
                                        trees.Add((IGoodNode)good);
                                    }
                                    catch (Exception e)
                                    {
                                        // Failures before the save block, such as in the unit
                                        // lookup, land here and produce a row error.
                                        rowStatus = $"  خطا در ايجاد {factory.BizTitle} = {e.Message} ";
                                        errors.Add(string.Format(@"سطر{0}: {1}", rowIndex, rowStatus));
                                        errorCount++;
                                    }
                                }
                            }
                        }


                        // A subgroup failure recorded earlier becomes this row's status and an
                        // error line.
                        if (!CalrenorOther.Empty(strError))
                        {
                            rowStatus = $" خطا در ايجاد گروه/زير گروه : {factory.BizTitle} {strError}";
                            errors.Add(string.Format(@"سطر{0}: {1}", rowIndex, rowStatus));
                            errorCount++;
                        }
                        // Each row that completes gets one status entry prefixed with its index,
                        // even when the status is empty.
                        var rowStatusTemp = string.Format(@"سطر{0}:{1}", rowIndex, rowStatus);
                        rowStatuses.Add(rowStatusTemp);
                    }
                    catch (Exception e)
                    {
                        // Any other failure in the row is recorded and the loop moves on. This
                        // status entry has no row prefix.
                        rowStatus = $"خطا در پردازش سطر: {e.Message}";
                        errors.Add(string.Format(@"سطر{0}: {1}", rowIndex, rowStatus));
                        errorCount++;
                        rowStatuses.Add(rowStatus);
                    }
                }

                // The summary names only the counts that are above zero.
                string messageStatus = "";
                if (createdCount > 0)
                    messageStatus += $"تعداد {createdCount} {factory.BizTitle} ایجاد شد. ";
                if (matchedCount > 0)
                    messageStatus += $"تعداد {matchedCount} {factory.BizTitle} مطابقت داده شد. ";
                if (errorCount > 0)
                    messageStatus += $"تعداد {errorCount} خطا/مغایرت مشاهده شد. ";

                // Any error switches the alert to the failure form, which lists every error line
                // before the summary.
                if (errors.Count > 0)
                    CMessengerMgr.Instance().ShowAlert($"ثبت با خطا همراه بود:\n{string.Join("\n", errors)}\n{ messageStatus }", AlertCloseOptions.NoCloseLater);
                else
                    CMessengerMgr.Instance().ShowAlert($"ثبت شد: {messageStatus }", AlertCloseOptions.NoCloseLater);

            }
            catch (Exception e)
            {
                // A failure outside the row loop, such as loading the tree list, adds one error
                // and returns whatever was collected so far, and the summary alert is skipped.
                errors.Add("خطا: " + e.Message);
            }
            return result;
        }
    }

    /// <summary>
    /// Holds one spreadsheet row of goods data. Each property has a constant giving its column
    /// number, 1 to 12 in declaration order.
    /// </summary>
    public class GoodExcelItemDto
    {
        /// <summary>
        /// RowIndex is used only to prefix error and status lines.
        /// </summary>
        public int RowIndex { get; set; }
        public long GroupCode1 { get; set; }
        public const int ColumnGroupCode1 = 1;
        public string RootNodeName { get; set; }
        public const int ColumnRootNodeName = 2;
        /// <summary>
        /// Subgroup and good codes are kept as text and compared as strings against node codes.
        /// </summary>
        public string SubNodeCode { get; set; }
        public const int ColumnSubNodeCode = 3;
        /// <summary>
        /// Root and subgroup names may hold a path split on '&gt;' or '&lt;', and each part may
        /// start with a numeric code.
        /// </summary>
        public string SubNodeName { get; set; }
        public const int ColumnSubNodeName = 4;
        public string GoodCode { get; set; }
        public const int ColumnGoodCode = 5;
        public string Name { get; set; }
        public const int ColumnName = 6;
        /// <summary>
        /// The unit name must be non-empty for a new good to be created, since the unit cache
        /// lookup needs a key.
        /// </summary>
        public string UnitName { get; set; }
        public const int ColumnUnitName = 7;
        public string TechnicalCode { get; set; }
        public const int ColumnTechnicalCode = 8;
        public string Brand { get; set; }
        public const int ColumnBrand = 9;
        public string Comments { get; set; }
        public const int ColumnComments = 10;
        public string IranCode { get; set; }
        public const int ColumnIranCode = 11;
        /// <summary>
        /// The tax flag is a text cell, where "دارد" marks the good as taxable.
        /// </summary>
        public string HasTax { get; set; }
        public const int ColumnHasTax = 12;
    }
}
