/*
 * Builds the filter panel and result grid for searching asset goods on a form field container, and
 * wires up the search it runs. One chained expression adds the date, number, group tree, holder,
 * location tree, place, center, project and text filters, then a view named Master with its
 * columns, then an async requery handler. Every condition string uses {0} as the placeholder for
 * the alias of the entity being searched. On requery, the handler merges the user condition with
 * the form's conditions, passes the dimension filters separately to
 * CAssetGood.SearchAssetGoodsAsync and returns what that call returns.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Resource;
using System;

namespace Solvorio.Asset
{
    /// <summary>
    /// Holds a single extension method, so callers reach it as a call on any IFormFieldContainer
    /// rather than through the class name. The class keeps no state of its own: each call appends
    /// to the container it is given, and the kernel settings it needs are read from
    /// CKernelMgr.Instance() inside the chain.
    /// </summary>
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Adds the asset-good search fields and view to source and returns the container the chain
        /// produces. The two tree factories are the lookup sources for the group filter and the
        /// location filter; both trees use check-box selection with multi-select on, so a user can
        /// pick several nodes. The holder, place, center and project filters are account pickers of
        /// fixed account types, also with check-box selection. The Master view adds the place,
        /// center and project columns only when CKernelMgr.Instance() reports that dimension in
        /// use, and it formats TotalValue with the kernel DecimalFormat and marks that column for
        /// totals. The field names Location and Responsible are the keys the requery handler reads
        /// back.
        /// </summary>
        public static IFormFieldContainer AddAssetGoodSideView(
            this IFormFieldContainer source,
            ITreeFactory<CAssetGroup> assetGroupTreeFactore,
            ITreeFactory<CAssetLocation> assetLoactionTreeFactore)
        {
            // The fields build their conditions in different ways. The date and number fields
            // point at GainDate and AssetNo. PlakNo and Dsc produce a LIKE on PlakNo and Name. The
            // account and location lambdas return null, so their filters reach the search only
            // through the requery handler. PropertiesDsc returns null for empty input. Otherwise
            // it builds an Exists subquery over the CAssetProperty rows of the same asset group,
            // where ValueIndex picks one of Value0 to Value29 and that value must contain the
            // trimmed text. Single quotes are doubled, so the input " a'b " becomes like '%a''b%'.
            // A ValueIndex outside 0 to 29 makes the CASE yield NULL, which never matches.
            return source

                .AddDocDate("{0}.GainDate")
                .AddDocNo("{0}.AssetNo")
                .AddTree(
                    "GoodGroup",
                    "گروه".Translate(),
                    "{0}.AssetGroup",
                    new LookupInfo()
                    {
                        Factory = assetGroupTreeFactore,
                        SelectionMode = ESelectionMode.SelectCheckBox,
                        MultiSelect = true
                    }
                )
                .AddAccount(
                    EAccountType.SubSb,
                    v => null,
                    ESelectionMode.SelectCheckBox,
                    true,
                    "Responsible",
                    "تحويل گيرنده".Translate()
                )
                .AddTree(
                    "Location",
                    "محل استقرار".Translate(),
                    v => null,
                    lookupInfo: new LookupInfo()
                    {
                        Factory = assetLoactionTreeFactore,
                        SelectionMode = ESelectionMode.SelectCheckBox,
                        MultiSelect = true
                    }
                )
                .AddAccount(
                    EAccountType.Place,
                    v => null,
                    selectionMode: ESelectionMode.SelectCheckBox
                )
                .AddAccount(
                    EAccountType.Center,
                    v => null,
                    selectionMode: ESelectionMode.SelectCheckBox
                )
                .AddAccount(
                    EAccountType.Project,
                    v => null,
                    selectionMode: ESelectionMode.SelectCheckBox
                )
                .AddText(
                    "PlakNo",
                    "شماره پلاك".Translate(),
                    v => Condition.MakeLike("{0}.PlakNo", v?.ToString())
                )
                .AddText(
                    "Dsc",
                    "شرح شامل".Translate(),
                    v => Condition.MakeLike("{0}.Name", v?.ToString())
                )
                .AddText(
                    "PropertiesDsc",
                    "مشخصات ويژه شامل".Translate(),
                    v => (CalrenorOther.Empty(v?.ToString()) ? null : "Exists (Select p.ID From CAssetProperty p Where p.AssetGroup.ID={0}.AssetGroup.ID And \r\n                            (Case p.ValueIndex \r\n                            When 0 then {0}.Value0\r\n                            When 1 then {0}.Value1\r\n                            When 2 then {0}.Value2\r\n                            When 3 then {0}.Value3\r\n                            When 4 then {0}.Value4\r\n                            When 5 then {0}.Value5\r\n                            When 6 then {0}.Value6\r\n                            When 7 then {0}.Value7\r\n                            When 8 then {0}.Value8\r\n                            When 9 then {0}.Value9\r\n                            When 10 then {0}.Value10\r\n                            When 11 then {0}.Value11\r\n                            When 12 then {0}.Value12\r\n                            When 13 then {0}.Value13\r\n                            When 14 then {0}.Value14\r\n                            When 15 then {0}.Value15\r\n                            When 16 then {0}.Value16\r\n                            When 17 then {0}.Value17\r\n                            When 18 then {0}.Value18\r\n                            When 19 then {0}.Value19\r\n                            When 20 then {0}.Value20\r\n                            When 21 then {0}.Value21\r\n                            When 22 then {0}.Value22\r\n                            When 23 then {0}.Value23\r\n                            When 24 then {0}.Value24\r\n                            When 25 then {0}.Value25\r\n                            When 26 then {0}.Value26\r\n                            When 27 then {0}.Value27\r\n                            When 28 then {0}.Value28\r\n                            When 29 then {0}.Value29\r\n                            End) \r\n                            like '%" + (v?.ToString()?.Trim()?.Replace("'", "''")) + "%')")
                )
                .AddView(
                new FormView
                {
                    Name = "Master"
                }
                .AddColumn(
                    new ViewColumn(
                        "AssetNo",
                        "شماره".Translate(),
                        typeof(long),
                        60,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "GainDate",
                        "تاريخ تحصيل".Translate(),
                        typeof(string),
                        90,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "ExpirationDate",
                        "تاريخ انقضا".Translate(),
                        typeof(string),
                        90,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "PlakNo",
                        "پلاك".Translate(),
                        typeof(string),
                        70,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "AssetGroupCode",
                        "AssetGroupName",
                        "گروه".Translate(),
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "AssetGroupName",
                        "AssetGroupName",
                        "نام گروه".Translate(),
                        typeof(string),
                        100,
                        isSortable: false
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "ResponsibleCode",
                        "ResponsibleName",
                        "تحويل گيرنده".Translate(),
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "LocationCode",
                        "LocationName",
                        "محل استقرار".Translate(),
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                .AddColumnIF(
                    () => CKernelMgr.Instance().UsePlace,
                    new ViewColumn(
                        "PlaceCode",
                        "PlaceName",
                        "محل".Translate(),
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                 .AddColumnIF(
                    () => CKernelMgr.Instance().UseCenter,
                    new ViewColumn(
                        "CenterCode", 
                        "CenterName", 
                        "مركزهزينه".Translate(), 
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                .AddColumnIF(
                    () => CKernelMgr.Instance().UseProject,
                    new ViewColumn(
                        "ProjectCode",
                        "ProjectName",
                        "پروژه".Translate(),
                        typeof(long),
                        70,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "Name",
                        "عنوان".Translate(),
                        typeof(string),
                        100,
                        true,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "AssetStatusText",
                        "وضعيت".Translate(),
                        typeof(string),
                        90,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "SaveStatusText",
                        "وضعيت ثبت".Translate(),
                        typeof(string),
                        90,
                        isSortable: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "TotalValue",
                        "مبلغ كل".Translate(),
                        typeof(double),
                        CKernelMgr.Instance().DecimalFormat,
                        90,
                        isSortable: true,
                        isTotalize: true
                    )
                )
                .AddColumn(
                    new ViewColumn(
                        "Comments",
                        "Comments",
                        "توضيحات".Translate(),
                        typeof(string),
                        200,
                        true,
                        isSortable: false
                    )
                )
            ).OnRequeryAsync(async (fc) =>
              {
                  // asscond starts from the condition CAssetGood.GetUserCondition returns for the
                  // {0} alias and merges in the conditions of the form's own fields, which include
                  // the PlakNo, Dsc and PropertiesDsc text built above. Location and Responsible
                  // are indexed without null checks because this method adds both fields
                  // unconditionally. The user transfer condition goes into the second argument
                  // rather than into asscond. Each CAssetGood instance here is created only so
                  // that its instance method can be called with the {0} placeholder.
                  string asscond = new CAssetGood().GetUserCondition(
                      "{0}"
                  ).Merge(fc.GetCondition());

                  // The second argument gathers the location, holder, place, center and project
                  // filters plus the user transfer condition separately from the main condition.
                  // Place, Center and Project use null-conditional access because those fields are
                  // added only where that dimension is in use, so fc may not contain them.
                  return await CAssetGood.SearchAssetGoodsAsync(asscond,
                      fc["Location"].Control.GetCondition("{0}.Location").Merge(
                          fc["Responsible"].Control.GetCondition("{0}.Responsible"),
                          fc["Place"]?.Control?.GetCondition("{0}.Place"),
                          fc["Center"]?.Control?.GetCondition("{0}.Center"),
                          fc["Project"]?.Control?.GetCondition("{0}.Project"),
                          new CAssetGood().GetUserTransCondition("{0}")
                  ));
              });
        }
    }
}
