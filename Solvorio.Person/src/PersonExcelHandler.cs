/*
 * Imports rows read from a spreadsheet into the person tree. The rows come in as
 * PersonExcelItemDto values and are checked against the nodes already loaded from the factory. For
 * each row, Save first finds or creates the root and group path the row names, then looks for an
 * existing person leaf by name, national ID, kardex or licence. It reports a match or a field
 * mismatch, or else builds and saves a new leaf with its person record and subsidiary account
 * (CSubSb). HandleFoundLeaf decides whether an idle existing customer counts as a match, and
 * BuildMismatch formats the differing fields. Per-row results collect in the errors and
 * rowStatuses lists, and one summary alert closes the run.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Solvorio.Person
{
    /// <summary>
    /// Stateless helper. All its work runs through the static Save method and its two private
    /// helpers, which share data only through arguments.
    /// </summary>
    public class PersonExcelHandler
    {
        /// <summary>
        /// Processes the rows in order, and every row can see the nodes created by earlier rows
        /// because each new node is added to allNodes. xUseSubsbCode chooses between looking up a
        /// subsidiary account by the row's code and creating a new one under xSelectedSubSb.
        /// xIsReal fixes the person type for every row. xUpdateExisting overwrites the contact
        /// fields of matched people. A failure inside one row is caught and recorded so the next
        /// row still runs, and an outer catch records anything that escapes the loop.
        /// </summary>
        public static List<CPerson> Save(
            List<PersonExcelItemDto> items,
            IPersonFactory factory,
            out List<string> errors,
            out List<string> rowStatuses,
            bool xUseSubsbCode,bool xIsReal, bool xUpdateExisting = false, CSubSb? xSelectedSubSb = null)
        {
            // Both out lists are assigned before any early return, as C# requires for out
            // parameters.
            errors = new List<string>();
            rowStatuses = new List<string>();
            var customers = new List<CPerson>();
            // With a null or empty list, one error is recorded and the method returns before any
            // alert is shown or any node is loaded.
            if (items == null || items.Count == 0)
            {
                errors.Add("موردي يافت نشد");
                return customers;
            }

             
            try
            {
                // The counts of created leaves, of matches and of errors or mismatches form the
                // closing summary message.
                var createdCount = 0;
                var matchedCount = 0;
                var errorCount = 0;
                // Every tree node, nodes and leaves alike, is loaded once and then used as an
                // in-memory lookup table for the whole run. Each node saved later in the run is
                // appended, so a group or person created by one row is found by later rows instead
                // of being created again.
                var allNodes = factory.GetTreeList("Order by {0}.Name");
                // Matches a run of digits with any spaces around it. It is used to split a leading
                // numeric code off a path segment such as "12 - Sales".
                Regex regex = new Regex(@" *([0-9]+) *");
                // One person type serves the whole import, since xIsReal is a single flag and not
                // a per-row column.
                EPersonType xPersonType = xIsReal ? EPersonType.Real : EPersonType.Legal;
                // Records nodes created in this run. Roots are keyed by Name and groups by
                // CodeName. Dictionary.Add throws on a repeated key, and that exception lands in
                // the surrounding catch after the node has already been saved.
                Dictionary<string, ITreeNode> xCreatedNodes = new Dictionary<string, ITreeNode>();
                
                // Existing leaves that are idle while the row is not. HandleFoundLeaf fills this
                // list, and it is shown to the user once after the loop.
                var idleCustomers = new List<IPersonLeaf>();
                // Three states. Null means the user has not answered yet, true means create new
                // customers for idle matches, and false means treat the idle customers as matches.
                bool? createNewForIdle = null;


                foreach (var item in items)
                {

                    #region ذخیره 


                    {
                        // Per-row state. error carries group or leaf problems into later checks.
                        // status becomes the row-status text. matched and handled both prevent a
                        // new leaf from being created.
                        IPersonNode? root = null;
                        IPersonNode? group = null;
                        var error = "";
                        var status = "";
                        var rowIndex = item.RowIndex;
                        var matched = false;
                        var handled = false;
                        #region ایجاد گروه و زیرگروه
                        try
                        {
                            // The row's first group code. A zero value later means the code should
                            // be parsed from the root name itself.
                            var xGrpCode = item.GroupCode1;


                            // Group handling runs only when the row has a positive group code or a
                            // root name containing a digit. Otherwise root and group stay null and
                            // the leaf is created under whatever NewLeaf does with a null parent.
                            if (item.GroupCode1 > 0 || (!item.RootNodeName.Empty() && item.RootNodeName.Any(c => char.IsDigit(c))))
                            {
                                // Looks for an existing non-leaf node whose name, with spaces
                                // removed, equals the row's root name through CalrenorEqual. When
                                // the factory uses codes, the result instead depends on a code
                                // comparison.
                                root = allNodes.FirstOrDefault(x =>
                                {
                                    if (x.IsNode)
                                    {
                                        if (x.Name.Replace(" ", "").CalrenorEqual(item.RootNodeName?.Replace(" ", "").ToString() ?? ""))
                                        {
                                            if (!factory.UseCode)
                                                return true;
                                            else
                                                return x.Code == root.Code;
                                        }

                                    }
                                    return false;
                                });
                                // Same lookup for the sub-node name. An existing group found here
                                // skips the group-creation block below.
                                group = allNodes.FirstOrDefault(x =>
                                {
                                    if (x.IsNode)
                                    {
                                        if (x.Name.Replace(" ", "").CalrenorEqual(item.SubNodeName?.Replace(" ", "").ToString() ?? ""))
                                        {
                                            if (!factory.UseCode)
                                                return true;
                                            else
                                                return x.Code == root.Code;
                                        }
                                    }
                                    return false;
                                });
                                // A root equal to the business title stands for the top of the
                                // tree and is never created as a node.
                                if (root == null && factory.BizTitle != item.RootNodeName)
                                {
                                    // Breaks a path like "Customers > 12 - Retail" on '>' and '<'
                                    // into trimmed, Persian-normalized segments, dropping empty
                                    // pieces.
                                    var rootItems = (item.RootNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => (x.Trim()).CalrenorPersianCharNormalization())?.ToList());

                                    foreach (var rootItem in rootItems)
                                    {
                                        // Repeats the whole-name lookup for each segment, then
                                        // passes the result to NewNode to get the fresh node that
                                        // the rest of the iteration fills in.
                                        root = allNodes.FirstOrDefault(x =>
                                        {
                                            if (x.IsNode)
                                            {
                                                if (x.Name.Replace(" ", "").CalrenorEqual(item.RootNodeName?.Replace(" ", "").ToString() ?? ""))
                                                {
                                                    if (!factory.UseCode)
                                                        return true;
                                                    else
                                                        return x.Code == root.Code;
                                                }
                                            }
                                            return false;
                                        });
                                        root = factory.NewNode(root);
                                        IPersonNode? finRootRes = null;
                                        // Takes the code and name from the segment text itself
                                        // when the path has several segments or the row gave no
                                        // group code. Otherwise the single root uses the row's
                                        // code column.
                                        if ((rootItems.Count > 1) || (xGrpCode == 0))
                                        {
                                            var rootMatch = rootItem;
                                            // Example trace for "12 - Retail". The match is "12 "
                                            // and cutting that length leaves "- Retail". The dash
                                            // loop below turns that into "Retail", and the code
                                            // becomes Val64 of "12 ".
                                            var m = regex.Match(rootMatch);
                                            if (m.Success)
                                            {
                                                rootMatch = rootMatch.Substring(m.Value.Length).Trim();
                                            }

                                            // Strips any number of leading dashes, then leading
                                            // underscores, trimming after each one. "-_ x" loses
                                            // its dash but keeps "_ x" because the underscore loop
                                            // runs only after the dash loop has finished.
                                            for (; rootMatch.StartsWith("-"); rootMatch = rootMatch.Substring(1).Trim()) ;
                                            for (; rootMatch.StartsWith("_"); rootMatch = rootMatch.Substring(1).Trim()) ;
                                            root.Name = rootMatch.CalrenorPersianCharNormalization();
                                            root.Code = m.Value.Val64();


                                            // Looks for an existing node matching either the
                                            // cleaned name or the raw segment. When codes are
                                            // used, the parsed code must also agree.
                                            finRootRes = allNodes.FirstOrDefault(x =>
                                            {
                                                if (x.IsNode)
                                                {
                                                    if (x.Name.CalrenorEqual(root.Name?.Replace(" ", "")) || x.Name.CalrenorEqual(rootItem))
                                                    {
                                                        if (!factory.UseCode)
                                                            return true;
                                                        else
                                                            return x.Code == root.Code;
                                                    }
                                                }
                                                return false;
                                            });
                                            // A segment that names the business title and is not
                                            // found is skipped, so no node is saved for it and
                                            // root keeps the NewNode result.
                                            if (finRootRes == null && factory.BizTitle.CalrenorEqual(rootItem))
                                            {
                                                continue;
                                            }
                                            else if (finRootRes != null)
                                                root = finRootRes;
                                        }
                                        else
                                        {
                                            // Without code usage, the code is forced to zero so
                                            // that only names identify nodes.
                                            root.Code = factory.UseCode ? xGrpCode.Val64() : 0;
                                            root.Name = item.RootNodeName;
                                        }

                                        // Only nodes that were not found, and are not the business
                                        // title, are saved and added to allNodes. A "new group"
                                        // status is set only for rows that carry no person name,
                                        // because person rows get their own status later.
                                        if ((finRootRes == null) && (root != null) && !factory.BizTitle.CalrenorEqual(root.Name))
                                        {
                                            try
                                            {
                                                root.Save();
                                                allNodes.Add(root);
                                                if (root != null)
                                                    xCreatedNodes.Add(root.Name, root);
                                                if (item.Name.Empty())
                                                    status = "گروه/زيرگروه جديد";
                                            }
                                            catch (Exception z)
                                            {
                                                // The error text also blocks leaf creation for this
                                                // row, since the leaf block requires error to be
                                                // empty.
                                                error = " ريشه : " + root.CodeName + " ، " + z.Message + " ";
                                                if (!errors.Contains(error))
                                                    errors.Add($"سطر{rowIndex}:{error}");
                                                errorCount++;
                                                handled = true;
                                            }
                                        }
                                        else if (finRootRes != null && item.FName.Empty())
                                        {
                                            status += "مطابقت داده شد";
                                            matched = true;
                                            matchedCount++;
                                        }

                                    }
                                }

                                // Groups are built only when no existing group matched and the row
                                // names a sub-node. The else belongs to the inner if, so when the
                                // group code text equals SubNodeCode, the root itself serves as
                                // the group.
                                if (group == null && !item.SubNodeName.Empty())
                                    if (xGrpCode.ToString() != item.SubNodeCode)
                                    {
                                        var groupItems = ((item.SubNodeName.Split('>', '<').Where(x => !x.Empty()).Select(x => (x.Trim()).CalrenorPersianCharNormalization())?.ToList()));

                                        foreach (var groupItem in groupItems)
                                        {
                                            // Each segment becomes a child of the previous
                                            // segment, and the first becomes a child of root. For
                                            // "A > B", B is created under A.
                                            group = factory.NewNode(group == null ? root : group);
                                            IPersonNode? finGroupRes = null;
                                            // As with roots, the code is parsed from the segment
                                            // text for multi-level paths or a zero sub-node code,
                                            // and taken from the SubNodeCode column otherwise.
                                            if ((groupItems.Count > 1) || (item.SubNodeCode.Val64() == 0))
                                            {
                                                var groupMatch = groupItem;
                                                var m = regex.Match(groupMatch);
                                                if (m.Success)
                                                {
                                                    groupMatch = groupMatch.Substring(m.Value.Length).Trim();
                                                }

                                                for (; groupMatch.StartsWith("-"); groupMatch = groupMatch.Substring(1).Trim()) ;
                                                for (; groupMatch.StartsWith("_"); groupMatch = groupMatch.Substring(1).Trim()) ;
                                                group.Name = groupMatch.CalrenorPersianCharNormalization();
                                                group.Code = m.Value.Val64();


                                                // An existing group with the same cleaned name, and
                                                // the same code when codes are used, replaces the
                                                // new node, so the next segment nests under the
                                                // existing one.
                                                finGroupRes = allNodes.FirstOrDefault(x =>
                                                {
                                                    if (x.IsNode)
                                                    {
                                                        if (x.Name.CalrenorEqual(group.Name?.Replace(" ", "")))

                                                        {
                                                            if (!factory.UseCode)
                                                                return true;
                                                            else
                                                                return x.Code == group.Code;
                                                        }
                                                    }
                                                    return false;
                                                });
                                                if (finGroupRes != null)
                                                    group = finGroupRes;
                                            }
                                            else
                                            {
                                                group.Code = factory.UseCode ? item.SubNodeCode.Val64() : 0;
                                                group.Name = item.SubNodeName;
                                            }


                                            // Only groups that were not found are saved. A group
                                            // save failure appends to any root error already
                                            // recorded for this row.
                                            if ((finGroupRes == null) && (group != null))
                                                try
                                                {
                                                    group.Save();
                                                    allNodes.Add(group);
                                                    if (group != null)
                                                        xCreatedNodes.Add(group.CodeName, group);

                                                    if (item.FName.Empty())
                                                        status = "گروه/زيرگروه جديد";
                                                }
                                                catch (Exception z)
                                                {
                                                    error = error + " زير گروه ريشه : " + group.CodeName + " ، " + z.Message + " ";
                                                    if (!errors.Contains(error))
                                                        errors.Add($"سطر{rowIndex}:{error}");
                                                    errorCount++;
                                                    handled = true;
                                                }
                                            else if (finGroupRes != null && item.FName.Empty())
                                            {
                                                status += "مطابقت داده شد";
                                                matched = true;
                                                matchedCount++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        group = root;
                                    }

                            }
                        #endregion
                        #region ایجاد برگ 
                            // A person leaf is considered only when the row has a first name and
                            // no group error occurred. A group error with a first name is reported
                            // in the else-if at the end of this block.
                            if (!item.FName.Empty() && error.Empty())
                            {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                                // The ternary binds last. With codes, the row must carry a code.
                                // Without codes, the code must be empty or contain a digit. Rows
                                // failing this test get no leaf and no error.
                                if (factory.UseCode ? !item.Code.Empty() : item.Code.Empty() || item.Code.Any(c => char.IsDigit(c)))
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                                {
                                    IPersonNode leaf = new CPersonNode();
                                    // Loose candidate search over leaves only. A leaf is dropped
                                    // only when every nested test fails, so agreement on the
                                    // space-free full name, the national ID, vals2 or vals3 alone
                                    // is enough to make it a candidate.
                                    var candidates = allNodes?.Where(x =>
                                    {
                                        var dbPerson = x as IPersonLeaf;
                                        if (dbPerson == null)
                                            return false;
                                        if (((x.Name == null) || !x.Name.Replace(" ", "").CalrenorEqual((item.FName + item.LName).Replace(" ", ""))))
                                            if (item.SSN.Empty() || (dbPerson.BizRef?.SSN?.ToString() != item.SSN))
                                                if (!factory.UseCode || !item.Code.Empty() || (x.Code.ToString() != item.Code))
                                                    if (item.vals2.Empty() || (((IPersistable)dbPerson.BizRef)?.Vals2?.ToString() != item.vals2))
                                                        if (item.vals3.Empty() || (((IPersistable)dbPerson.BizRef)?.Vals3?.ToString() != item.vals3))
                                                            return false;
                                        return true;
                                    })?.ToList();

                                    // With no candidates, the row goes straight to creation below.
                                    if (candidates?.Count > 0)
                                    {
                                        // An exact match needs the national ID, kardex, licence
                                        // and space-stripped name to all agree through CalrenorEqual.
                                        leaf = candidates?.Where(x =>
                                        {

                                            var dbPerson = x as IPersonLeaf;
                                            if (dbPerson == null)
                                                return false;
                                            if (!item.SSN.CalrenorEqual(dbPerson.BizRef?.SSN))
                                                return false;
                                            if (!item.vals2.CalrenorEqual(((IPersistable)dbPerson.BizRef)?.Vals2))
                                                return false;
                                            if (!item.vals3.CalrenorEqual(((IPersistable)dbPerson.BizRef)?.Vals3))
                                                return false;
                                            if (x.Name == null)
                                                return false;

                                            return x.Name.Replace(" ", "").CalrenorEqual((item.FName + item.LName).Replace(" ", ""));
                                        })?.FirstOrDefault();

                                        if (leaf != null)
                                        {
                                            // HandleFoundLeaf returns false only for an idle match
                                            // when createNewForIdle is true, and in that case the
                                            // row falls through to creating a new leaf.
                                            if (HandleFoundLeaf((IPersonLeaf)leaf, ref leaf, rowIndex, item, idleCustomers, ref createNewForIdle))
                                            {
                                                // When root is null, Contains("") is true, so the
                                                // plain match text is used. When the found leaf's
                                                // path lacks the row's root name, the status says
                                                // the path differs.
                                                status += !leaf.PathDisplayName.Contains(root?.Name ?? "") ? "(مسیر متفاوت) مطابقت داده شد" : "مطابقت داده شد";
                                                matched = true;
                                                matchedCount++;
                                                if (xUpdateExisting)
                                                {
                                                    IPerson biz = (IPerson)leaf.BizRef;

                                                    // These four fields are overwritten with the row's
                                                    // values even when they are empty. The work type,
                                                    // however, is filled only when the person has none.
                                                    biz.Mobile = item.Mobile;
                                                    biz.Tel = item.Tel;
                                                    biz.PostalCode = item.PostalCode;
                                                    biz.Address = item.Address;
                                                    if (!item.WorkType.Empty())
                                                        if (((CPerson)biz).WorkType == null)
                                                        {
                                                            try
                                                            {
                                                                ((CPerson)biz).WorkType = CPersistable.Get<CPersonWorkType>(Condition.Make("{0}.Name", item.WorkType));
                                                                if (((CPerson)biz).WorkType == null)
                                                                    throw new Exception();
                                                            }
                                                            catch
                                                            {
                                                                // The error is recorded but the person is still
                                                                // saved below, with the contact fields already
                                                                // updated.
                                                                var myError = "نوع فعالیت برای " + factory.BizTitle + " " + leaf.Name + " یافت نشد";
                                                                errors.Add(myError);
                                                                errorCount++;

                                                                handled = true;
                                                            }
                                                        }
                                                    biz.Save();
                                                    // Skips leaf creation and the row-status entry for
                                                    // updated rows. They are still counted in matchedCount.
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //کد کاردکس
                                            if (!(item.vals2.Empty()))
                                            {
                                                // Candidates sharing the row's kardex value. A
                                                // non-null leaf after HandleFoundLeaf means the
                                                // match stands, so the row becomes a mismatch error
                                                // and moves to the next row without recording a
                                                // status.
                                                var cust = candidates.Where(x => item.vals2.Equals(x.Vals2)).Cast<IPersonLeaf>().ToList();
                                                if (cust.Any()
                                                    && HandleFoundLeaf(cust.First(),
                                                        ref leaf,
                                                        rowIndex,
                                                        item,
                                                        idleCustomers,
                                                        ref createNewForIdle))
                                                {
                                                    if (leaf != null)
                                                    {
                                                        error = BuildMismatch("کد کاردکس", cust, item);
                                                        errors.Add($"سطر {rowIndex}: {error}");
                                                        errorCount++;
                                                        handled = true;
                                                        continue;
                                                    }
                                                }
                                            }

                                            //شماره جواز
                                            if (item.vals2.Empty() || candidates.Any(x => x.Vals2.Empty()))
                                            {
                                                if (!(item.vals3.Empty()))
                                                {
                                                    // Pairs are considered only where at least one side
                                                    // lacks a kardex value and the licence values are
                                                    // equal.
                                                    var cust = candidates.Where(x => (item.vals2.Empty() || x.Vals2.Empty()) && item.vals3.Equals(x.Vals3)).Cast<IPersonLeaf>().ToList();
                                                    if (cust.Any()
                                                        && HandleFoundLeaf(cust.First(),
                                                            ref leaf,
                                                            rowIndex,
                                                            item,
                                                            idleCustomers,
                                                            ref createNewForIdle))
                                                    {
                                                        if (leaf != null)
                                                        {
                                                            error = BuildMismatch("شماره جواز", cust, item);
                                                            errors.Add($"سطر {rowIndex}: {error}");
                                                            errorCount++;
                                                            handled = true;
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }

                                            //کد ملی
                                            if (!(item.SSN.Empty()) && (item.vals2.Empty() && item.vals3.Empty()))
                                            {
                                                var cust = candidates.Where(x => x is IPersonLeaf dbPerson && item.SSN.Equals(dbPerson.BizRef.SSN)).Cast<IPersonLeaf>().ToList();
                                                if (cust.Any()
                                                    && HandleFoundLeaf(cust.First(),
                                                        ref leaf,
                                                        rowIndex,
                                                        item,
                                                        idleCustomers,
                                                        ref createNewForIdle))
                                                {
                                                    if (leaf != null)
                                                    {
                                                        error = BuildMismatch("کد ملی", cust, item);
                                                        errors.Add($"سطر {rowIndex}: {error}");
                                                        errorCount++;
                                                        handled = true;
                                                        continue;
                                                    }
                                                }
                                            }

                                            //نام
                                            if (item.vals2.Empty() && item.vals3.Empty() && item.SSN.Empty())
                                            {
                                                var cust = candidates
                                                    .Where(x => x is IPersonLeaf && x.Name.Replace(" ", "")
                                                        .CalrenorEqual((item.FName + item.LName).Replace(" ", "")))
                                                    .Cast<IPersonLeaf>().ToList();
                                                if (cust.Any() && HandleFoundLeaf(cust.First(), ref leaf, rowIndex, item,
                                                        idleCustomers, ref createNewForIdle))
                                                    if (leaf != null)
                                                    {
                                                        error = BuildMismatch("نام", cust, item);
                                                        errors.Add($"سطر {rowIndex}: {error}");
                                                        errorCount++;
                                                        handled = true;
                                                    }
                                            }
                                        }
                                    }

                                    // Rows that were neither matched nor flagged reach this point
                                    // and get a new leaf under the deepest group, or under the
                                    // root when no group was set.
                                    if (!handled && !matched)
                                    {
                                        try
                                        {
                                            IPersonLeaf customer = factory.NewLeaf(group ?? root);
                                            // بسیار مهم: جلوگیری از تداخل با برگ‌های قبلی در نشست NH
                                            customer.BizRef = null;

                                            customer.PersonType = xPersonType;
                                            // Without code usage the leaf code is zero. The
                                            // numeric code of the new subsidiary account is
                                            // assigned separately below.
                                            customer.Code = factory.UseCode ? item.Code.Val64() : 0;

                                            IPerson person = factory.NewBiz(customer);
                                            if (xPersonType == EPersonType.Real)
                                            {
                                                person.FName = item.FName;
                                                person.LName = item.LName;
                                            }
                                            else
                                            {
                                                // Legal persons store the joined first and last name
                                                // as the company name. FName "Pars" with an empty
                                                // LName gives "Pars".
                                                person.CompanyName = (item.FName + " " + item.LName).Trim();
                                            }

                                            person.Address = item.Address;
                                            person.Address2 = item.Address2;
                                            person.Tel = item.Tel;
                                            person.Mobile = item.Mobile;
                                            person.Mobile2 = item.Mobile2;
                                            person.State = item.State;
                                            person.City = item.City;
                                            person.PostalCode = item.PostalCode;
                                            person.SSN = item.SSN;
                                            person.EconomicalCode = item.EcoCode;
                                            person.Comments = item.Comments;
                                            person.Vals0 = item.vals0;
                                            person.Vals1 = item.vals1;
                                            person.Vals2 = item.vals2;
                                            person.Vals3 = item.vals3;
                                            person.Vals4 = item.vals4;

                                            person.JointVenture = item.JointVenture;
                                            person.Foreign = item.Foreign;
                                            // An unknown work type sets error and handled, but
                                            // creation still goes on. If the save later throws,
                                            // the error text is included in that failure message.
                                            if (!item.WorkType.Empty())
                                                try
                                                {
                                                    ((CPerson)person).WorkType =
                                                        CPersistable.Get<CPersonWorkType>(
                                                            Condition.Make("{0}.Name", item.WorkType));
                                                    if (((CPerson)person).WorkType == null)
                                                        throw new Exception("");
                                                }
                                                catch
                                                {
                                                    error = "نوع فعاليت، براي " + factory.BizTitle + " " + person?.Name +
                                                            " يافت نشد";
                                                    if (!errors.Contains(error))
                                                        errors.Add($"سطر{rowIndex}:{error}");
                                                    errorCount++;
                                                    handled = true;
                                                }

                                            customer.BizRef = person;

                                            //تفصیلی برای مشتری
                                            CSubSb? subsb = null;
                                            // When this flag is set, the subsidiary account must
                                            // already exist and is looked up by the row's code.
                                            // long.Parse throws on empty or non-numeric text, and
                                            // the catch at the end of this block turns that into a
                                            // row error.
                                            if (xUseSubsbCode)
                                            {
                                                if (item.SubsbCode.Empty())
                                                {
                                                    error = $"خطا تفصيلي، مقدار در ستون كد تفصيلي، براي {factory.BizTitle} {person?.Name} يافت نشد";
                                                    if (!errors.Contains(error)) errors.Add($"سطر{rowIndex}:{error}");
                                                    errorCount++;
                                                    handled = true;
                                                }
                                                subsb = CTree<CSubSb>.GetByCode(long.Parse(item.SubsbCode));
                                                if (subsb == null)
                                                {
                                                    error = $"خطا تفصيلي با كد {item.SubsbCode} براي {factory.BizTitle}  {person?.Name} يافت نشد";
                                                    if (!errors.Contains(error))
                                                        errors.Add($"سطر{rowIndex}:{error}");
                                                    errorCount++;
                                                    handled = true;
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise a new leaf account is made under the
                                                // selected account. It is named after the person and
                                                // gets the next code GetNewCode picks for that
                                                // parent. It is saved at once, before the
                                                // validate-and-save step below.
                                                subsb = new CSubSb()
                                                {
                                                    Parent = xSelectedSubSb,
                                                    Name = person.Name,
                                                    IsLeaf = true,
                                                };
                                                subsb.Code = CTree<CSubSb>.GetNewCode(subsb, xSelectedSubSb);
                                                subsb.Save();
                                            }

                                            person.SubSb = subsb;

                                            try
                                            {
                                                // Validation runs first, so an invalid leaf stops
                                                // before anything is stored. The person is then
                                                // saved before the leaf that references it through
                                                // BizRef.
                                                customer.Validate(true);
                                                person.Save();
                                                customer.Save();
                                                status = "جديد";
                                                createdCount++;
                                            }
                                            catch (Exception crex)
                                            {
                                                var myError = string.Format("سطر{0}:  خطا در ايجاد {1} {2} = {3} ",
                                                    rowIndex,
                                                    error.Empty() ? "" : "(" + error + ")",
                                                    customer.CodeName,
                                                    crex.Message);
                                                errors.Add(myError);
                                                errorCount++;
                                                handled = true;
                                            }

                                            // The leaf is added to the in-memory list even when
                                            // its save failed, so later rows with the same name or
                                            // IDs find it as a candidate.
                                            allNodes.Add(customer);
                                        }
                                        catch (Exception x)
                                        {
                                            // Catches failures outside the inner save, such as a
                                            // subsidiary code that cannot be parsed. The status is
                                            // left as set earlier.
                                            errors.Add($"سطر {rowIndex}:خطا {x.Message}");
                                            errorCount++;
                                        }
                                    }
                                }
                            }
                            else if (!error.Empty())
                            {
                                // A group error on a row that has a person name becomes a row
                                // error here, so the person is not created in the wrong place.
                                status =
                                    $" خطا در ايجاد گروه/زير گروه : {factory.BizTitle} {error}";
                                errors.Add($"سطر {rowIndex}:{status}");
                                errorCount++;
                                handled = true;
                            }

                        #endregion
                        #region وصفیت ردیف
                            // Only rows with a status text get an entry. Rows that raised only
                            // errors, and updated rows that continued early, get none.
                            if (!status.Empty())
                            {
                                var myRowStatus = $"سطر{rowIndex}:{status + ";"}";
                                rowStatuses.Add(myRowStatus);
                            }

                        #endregion
                        }
                        catch (Exception x)
                        {
                            errors.Add($"سطر {rowIndex}:خطا {x.Message}");
                            errorCount++;
                        }
                        #endregion
                    }
                }
                // Runs once, after all rows have been processed. Each idle customer is listed once
                // by display name, and the user's answer is stored in createNewForIdle.
                if (idleCustomers.Any())
                {
                    string idleList = string.Join("\n", idleCustomers.Select(x => x.DisplayName).Distinct());
                    
                    var message = $"مشتریان غیرفعال زیر در سیستم وجود دارند:\r\n                    {idleList}\r\n                    آیا می\u200Cخواهید برای این موارد مشتری جدید ایجاد شود؟";                    
                    createNewForIdle = CMessengerMgr.Instance().ShowConfirm(message);
                }
                
                // Builds the closing summary from the counters. For example, 3 created, 2 matched
                // and 1 error yields three sentences joined in that order, and a counter of zero
                // leaves out its sentence.
                var msg = "";
                if (createdCount > 0)
                    msg += string.Format(" تعداد {0} {1} ايجاد (رنگ سبز) شد. ",
                        createdCount, factory.BizTitle);
                if (matchedCount > 0)
                    msg += string.Format(" تعداد {0} {1} تطبيق داده شد. ",
                        matchedCount, factory.BizTitle);
                if (errorCount > 0)
                    msg += $" تعداد {errorCount} خطا/مغايرت در فايل مشاهده شد. ";
                // Any recorded error makes the alert list every error line, followed by the
                // summary. Otherwise only the summary is shown.
                if (errors.Count > 0)
                    CMessengerMgr.Instance().ShowAlert("ثبت با خطا همراه بود : " + string.Join("\n", errors) + string.Join("\n", msg));
                else
                    CMessengerMgr.Instance().ShowAlert("ثبت شد : " + string.Join("\n", msg));
            }
            catch (Exception x)
            {
                // Catches failures outside the per-row handling, such as loading the tree. No
                // alert is shown in that case.
                errors.Add("خطا: " + x.Message);
            }
            return customers;
        }
        /// <summary>
        /// Decides whether an existing leaf counts as a match and writes the result into leaf. It
        /// returns false, with leaf set to null, in one case only: the found leaf is idle, the row
        /// is not, and createNewForIdle is true. In every other case leaf is the found leaf and the
        /// result is true.
        /// </summary>
        private static bool HandleFoundLeaf(
           IPersonLeaf foundLeaf,
           ref IPersonNode leaf,
           int rowIndex,
           PersonExcelItemDto item,
           List<IPersonLeaf> idleCustomers,
           ref bool? createNewForIdle)
        {
            // Only idle leaves met by a non-idle row need a decision. An idle row matching an idle
            // leaf is an ordinary match.
            if (foundLeaf?.IsIdle == true && !item.IsIdle)
            {
                // The leaf is remembered once by ID, so the closing confirmation does not list it
                // twice even when several rows hit it.
                if (!idleCustomers.Any(x => x.ID == foundLeaf.ID))
                    idleCustomers.Add(foundLeaf);

                // With no answer yet, the idle leaf is treated as a match, just as with a false
                // answer.
                if (createNewForIdle == null)
                {
                    leaf = foundLeaf;
                    return true;
                }
                else if (createNewForIdle == true)
                {
                    leaf = null;
                    return false;
                }
                else
                {
                    leaf = foundLeaf;
                    return true;
                }
            }

            leaf = foundLeaf;
            return true;
        }
        /// <summary>
        /// Builds the mismatch message for rows whose key field matched but whose other fields
        /// differ. For each person it lists only the system-side values of national ID, kardex and
        /// licence that differ from the row, joining the people with " | ".
        /// </summary>
        private static string BuildMismatch(
            string matchType,
            IEnumerable<IPersonLeaf> persons,
            PersonExcelItemDto item)
        {
            string detail = string.Join(" | ", persons.Select(p =>
            {
                var parts = new List<string>();
                // Example: a system person with national ID "1" and kardex "K" against a row with
                // national ID "1" and kardex "M" lists only the system kardex "K".
                if (!p.BizRef.SSN.CalrenorEqual(item.SSN)) parts.Add("کدملی سیستم: " + p.BizRef.SSN);
                if (!p.BizRef.Vals2.CalrenorEqual(item.vals2)) parts.Add("کاردکس سیستم: " + p.BizRef.Vals2);
                if (!p.BizRef.Vals3.CalrenorEqual(item.vals3)) parts.Add("جواز سیستم: " + p.BizRef.Vals3);
                return "نام: " + p.CodeName +
                       " (" + string.Join(" , ", parts) + ")";
            }));

            // matchType names the field that produced the match, and the caller passes one of the
            // four labels for kardex, licence, national ID or name.
            return $"مشتری با «{matchType}» پیدا شد اما اطلاعات متفاوت است → {detail}";
        }
    }
}
