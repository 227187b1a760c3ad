/*
 * Extension methods on IFormFieldContainer that add filter fields for sale prices, goods,
 * packings, barcodes and batches, each returning a container so calls can be chained. The
 * string-alias and function overloads only wrap their argument in a ConditionParam and forward to
 * the ConditionParam overload, which builds the field. Packing, barcode and batch fields are added
 * only when the matching CGoodMgr flag is on; otherwise the container comes back unchanged.
 * AddSalePriceSideView chains a price-list check list, a date range and a sale-good field, then
 * queries by reading those fields back by name.
 */
using System;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Kernel;
using NHibernate.Util;

namespace Solvorio.Good
{
    public static class FormFieldExtensions
    {
        /// <summary>
        /// Builds the sale-price side view. The requery handler depends on the field names
        /// "SalePrice", "FromDate" and "Good" set up in this chain, and on the aliases sp and good
        /// used by the check list and good field.
        /// </summary>
        public static IFormFieldContainer AddSalePriceSideView(this IFormFieldContainer source)
        {
            // The configured default price list is loaded here, but defaultSalePrice is not
            // referenced anywhere later in this method.
            int? iDefaultSalePrice = Param.GetIntParam("DefaultSalePriceID", true);
            CSalePrice defaultSalePrice = CPersistable.Get<CSalePrice>(iDefaultSalePrice);
            return source.AddCheckList(
                    "SalePrice", "ليست قيمت".Translate(), "sp.ID", new LookupInfo
                    {
                        Columns = new ViewColumnCollection(new[]
                            {
                                new ViewColumn("Title", "عنوان".Translate(), typeof (string), true, 250, true, true, false, false),
                                new ViewColumn("DefaultSalePrice", "پيش فرض".Translate(),
                                    typeof (bool), 100, false, true, false, false),
                            }),
                        ValueMember = "ID",
                        DisplayMember = "Title",
                        DataSource = CSalePrice.GetViewModelList(),
                        GetList = () => CSalePrice.GetViewModelList(),
                    },
                    initControl: null
                )
                .AddDocDate("{0}.FromDate", true, "FromDate", "تاريخ ",
                    new DateRange(CalrenorDateTime.ShamsiToday(), CalrenorDateTime.ShamsiToday())
                )
                .AddSaleGood("good.ID", ESelectionMode.FolderAndItem, true, initControl: null)
                .OnRequeryAsync
                (
                    async fc =>
                    {
                        // The "FromDate" field holds a range: FromValue is its start and ToValue
                        // its end. Either may be null, giving a null string.
                        string fromDate = source["FromDate"]?.Control?.FromValue?.ToString();
                        string toDate = source["FromDate"]?.Control?.ToValue?.ToString();
                        // The base condition keeps price items whose FromDate is on or before the
                        // range end. A missing FromDate is treated as the empty string, so it
                        // sorts before any date.
                        string condition = Condition.MakeLessThanOrEqual("ISNULL({0}.FromDate,'')", toDate);
                        // With a range start, older items are dropped. For items dated D1 < D2 <
                        // D3 and a range starting between D2 and D3, D1 is removed because D2 is
                        // later and still not after the start. D2 stays because D3 is after the
                        // start, and D3 stays as well. So what remains is the item in effect at
                        // the start, plus those starting inside the range.
                        if (!fromDate.Empty())
                        {
                            // When barcodes are used, only items of the same batch compete. A
                            // missing batch counts as 0, so items without a batch are compared
                            // with each other.
                            string batchCondition = CGoodMgr.Instance().UseBarcode ? " and ISNULL(xbatch,0) = ISNULL(batch,0) " : "";
                            // The range start is placed inside a quoted literal with single quotes
                            // doubled. Dates are compared as strings.
                            condition = Condition.Merge(condition,
                        @"not exists(
                            select x.ID from CSalePriceItem x 
                            join x.SalePrice xsp 
                            join x.Good xgood 
                            left join x.Batch xbatch
                            where
                                x <> {0}
                                and xsp = sp
                                and xgood = good 
                               " + batchCondition + @"
                                and ISNULL(x.FromDate,'') <= '" + fromDate.Replace("'", "''") + @"'
                                and ISNULL(x.FromDate,'') > ISNULL({0}.FromDate,'')
                            )", true);
                        }

                        // Merges the price-list selection, the good selection and the date
                        // condition, then loads matching price lists together with their items.
                        return await CSalePrice.GetListWithItemsAsync(
                            Condition.Merge(fc["SalePrice"].Control.GetCondition(null, false, false),
                                fc["Good"].Control.GetCondition(null, false, false), condition));
                    }
                );
        }

        public static IFormFieldContainer AddGoodPacking(this IFormFieldContainer source, Func<int?> getGoodID)
        {
            // The condition callback turns the selected value into a filter. "All" gives an empty
            // condition. The good's own unit ID filters on unit.ID, and any other value filters on
            // packing.ID.
            return CGoodMgr.Instance().UsePacking ? source.AddList("UnitOrPacking", "واحد/بسته بندي".Translate(), new ConditionParam(v =>
                {
                    if (v is string s)
                    {
                        if (s == "All")
                            return "";

                        // Here the good comes from the container's "Good" control, not from
                        // getGoodID, so both must refer to the same good. With no good selected
                        // the callback yields null.
                        int? iGoodID = (source["Good"].Control as ICalrenorControl)?.Value as int?;
                        if (iGoodID == null)
                            return null;

                        CGood good = CPersistable.GetX<CGood>(iGoodID);
                        // CalrenorEqual compares the selection with the unit ID as a string. The
                        // unit entry added in GetList carries UnitID as its value.
                        return s.CalrenorEqual(good?.UnitID.ToString()) ? Condition.MakeInNumeric("unit.ID", good?.UnitID ?? 0) : Condition.Make("packing.ID", s);
                    }

                    return null;
                }), 
                new LookupInfo
                {
                    ValueMember = "Value",
                    DisplayMember = "Text",
                    MultiSelect = false,
                    GetList = () =>
                    {
                        int? iGoodID = getGoodID();
                        if (iGoodID == null)
                            return null;

                        CGood good = CPersistable.GetX<CGood>(iGoodID.Value);
                        // The first entry has empty text and the value "All", which is what the
                        // condition callback checks for. The good's unit comes next, then its
                        // packings sorted by name.
                        TextValueList result = new TextValueList { new TextValue("", "All"), new TextValue(good.UnitName, good.UnitID) };
                        good.Packings?.OrderBy(p => p.Name).ForEach(p => result.Add(new TextValue(p.Name, p.ID)));
                        return result;
                    }
                },
                ivc: null
            ) : source;
        }

        /// <summary>
        /// Convenience overload for an alias.
        /// </summary>
        public static IFormFieldContainer AddPacking(this IFormFieldContainer source, string alias,
            Action<IFormFieldControl> initControl = null)
        {
            return source.AddPacking(new ConditionParam(alias), initControl);
        }
        /// <summary>
        /// Convenience overload for a condition function.
        /// </summary>
        public static IFormFieldContainer AddPacking(this IFormFieldContainer source, Func<object, String> condition, 
            Action<IFormFieldControl> initControl = null)
        {
            return source.AddPacking(new ConditionParam(condition), initControl);
        }
        public static IFormFieldContainer AddPacking(this IFormFieldContainer source, ConditionParam condition,
            Action<IFormFieldControl> initControl = null)
        {
            // Multi-select list of all packings, added only when packing is enabled.
            return !CGoodMgr.Instance().UsePacking? source : source.Add(new FormField
            {
                Type = FormFieldType.ListOfString,
                Name = "Packing",
                Title = "بسته بندي".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Columns = new ViewColumnCollection(new[]
                {
                    new ViewColumn("Name", "عنوان".Translate(), typeof (string), 150, true, true, false, false),
                }),
                    ValueMember = "ID",
                    DisplayMember = "Name",
                    MultiSelect = true,
                    GetList = () =>
                    {
                        // An entry with ID 0 and name "_" is placed ahead of the stored packings,
                        // so 0 can be chosen as a value alongside real packing IDs.
                        var result = new System.Collections.Generic.List<CPacking> { new CPacking { ID = 0, Name = "_" } };
                        result.AddRange(CPacking.GetList());
                        return result;
                    },
                },
                InitControl = initControl,
            });
        }

        /// <summary>
        /// Convenience overload for an alias.
        /// </summary>
        public static IFormFieldContainer AddBarcode(this IFormFieldContainer source, string alias, Action<CBatch> onSelect)
        {
            return source.AddBarcode(new ConditionParam(alias), onSelect);
        }
        /// <summary>
        /// Convenience overload for a condition function.
        /// </summary>
        public static IFormFieldContainer AddBarcode(this IFormFieldContainer source, Func<object, String> condition,
            Action<CBatch> onSelect)
        {
            return source.AddBarcode(new ConditionParam(condition), onSelect);
        }
        public static IFormFieldContainer AddBarcode(this IFormFieldContainer source, ConditionParam condition,
            Action<CBatch> onSelect)
        {
            // Text field for a barcode, added only when barcodes are enabled.
            return !CGoodMgr.Instance().UseBarcode ? source : source.AddText(
                "Barcode", "بارکد".Translate(), condition, null, c =>
                {
                    // A change handler is attached only when onSelect is given. It looks up the
                    // batch whose Barcode equals the typed text, with single quotes doubled inside
                    // the literal, and passes the result to onSelect.
                    c.OnChanged = onSelect == null ? null : new Action<IFormFieldControl>(cc => 
                        {
                            CBatch batch = (CBatch)CPersistable.Get(typeof(CBatch),
                                "{0}.Barcode='" + ((ICalrenorControl)cc).Value?.ToString().Replace("'", "''") + "'");
                            onSelect(batch);
                        });
                }
                );
        }
        /// <summary>
        /// Convenience overload for an alias.
        /// </summary>
        public static IFormFieldContainer AddBatch(this IFormFieldContainer source, string alias,
            Func<int?> getGoodID, Action<IFormFieldControl> initControl = null)
        {
            return source.AddBatch(new ConditionParam(alias), getGoodID, initControl);
        }
        /// <summary>
        /// Convenience overload for a condition function.
        /// </summary>
        public static IFormFieldContainer AddBatch(this IFormFieldContainer source, Func<object, string> condition, 
            Func<int?> getGoodID, Action<IFormFieldControl> initControl = null)
        {
            return source.AddBatch(new ConditionParam(condition), getGoodID, initControl: initControl);
        }
        /// <summary>
        /// Batch list for one good, added only when batches are enabled. getGoodID is called each
        /// time the list is requested, so it reflects the good chosen at that moment.
        /// </summary>
        public static IFormFieldContainer AddBatch(this IFormFieldContainer source, ConditionParam condition,
            Func<int?> getGoodID, Action<IFormFieldControl> initControl = null)
        {
            if (!CGoodMgr.Instance().UseBatch)
                return source;

            return source.Add(new FormField
            {
                Type = FormFieldType.ListOfString,
                Name = "Batch",
                Title = "سري ساخت".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    GetList = () =>
                    {
                        // The list is null when no good is chosen, when the good cannot be loaded,
                        // or when the good has no batches; otherwise it holds that good's batches.
                        int? iGoodID = getGoodID();
                        if (iGoodID == null)
                            return null;

                        IGood good = CPersistable.Get<IGood>(iGoodID.Value);

                        if (good == null)
                            return null;

                        return !good.HasBatch ? null : CBatch.GetList(good);
                    },
                },
                InitControl = initControl,
            });
        }

        /// <summary>
        /// Convenience overload for an alias.
        /// </summary>
        public static IFormFieldContainer AddSaleGood(this IFormFieldContainer source, string alias, ESelectionMode selectionMode,
            bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddSaleGood(new ConditionParam(alias), selectionMode, multiselect, name, title, initControl);
        }
        /// <summary>
        /// Convenience overload for a condition function.
        /// </summary>
        public static IFormFieldContainer AddSaleGood(this IFormFieldContainer source, Func<object, String> condition, ESelectionMode selectionMode,
            bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddSaleGood(new ConditionParam(condition), selectionMode, multiselect, name, title, initControl);
        }
        /// <summary>
        /// Good picker that always uses the sale-good factory. The default name "Good" is the key
        /// other fields use to find it, such as fc["Good"] in the side view.
        /// </summary>
        public static IFormFieldContainer AddSaleGood(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode,
            bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.Add(new FormField
            {
                Name = name ?? "Good",
                Type = FormFieldType.Good,
                Title = title ?? "کالا".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Factory = CGoodMgr.SaleGoodFactory,
                    SelectionMode = selectionMode,
                    MultiSelect = multiselect,
                },
                InitControl = initControl,
            });
        }

        /// <summary>
        /// Convenience overload for an alias.
        /// </summary>
        public static IFormFieldContainer AddGood(this IFormFieldContainer source, string alias, ESelectionMode selectionMode,
            bool multiselect, IGoodFactory factory, Func<object> getList = null, string name = null, string title = null, object value = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddGood(new ConditionParam(alias), selectionMode, multiselect, factory, getList, name, title, value, initControl);
        }
        /// <summary>
        /// Convenience overload for a condition function.
        /// </summary>
        public static IFormFieldContainer AddGood(this IFormFieldContainer source, Func<object, String> condition, ESelectionMode selectionMode,
            bool multiselect, IGoodFactory factory, Func<object> getList = null, string name = null, string title = null, object value = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddGood(new ConditionParam(condition), selectionMode, multiselect, factory, getList, name, title, value, initControl);
        }
        /// <summary>
        /// Like AddSaleGood, but the caller supplies the factory. It also accepts an optional list
        /// source and an initial value.
        /// </summary>
        public static IFormFieldContainer AddGood(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode,
            bool multiselect, IGoodFactory factory, Func<object> getList = null, string name = null, string title = null, object value = null, Action<IFormFieldControl> initControl = null)
        {
            return source.Add(new FormField
            {
                Name = name ?? "Good",
                Type = FormFieldType.Good,
                Title = title ?? "کالا".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Factory = factory,
                    SelectionMode = selectionMode,
                    MultiSelect = multiselect,
                    GetList = getList,
                },
                Value = value,
                InitControl = initControl,
            });
        }
    }
}
