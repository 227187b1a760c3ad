/*
 * Adds lookup fields to a form field container for picking persons, customers, vendors, sale
 * agents, work types and cities. Each person-style overload wraps its alias or condition delegate
 * in a ConditionParam and ends in the core AddPerson, which builds a TreeLookup field over a tree
 * factory. The Customer, Vendor and SaleAgent versions differ only in the factory they fetch from
 * CPersonMgr and in their default name and title. Work types and cities use flat multi-select
 * lookups instead, and every method returns what Add returns, so calls can be chained.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Tree;
using System;
using System.Linq;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Person
{
    public static class FormFieldExtensions
    {
        // Person

        public static IFormFieldContainer AddPerson(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, ITreeFactory factory, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // Wraps the bare alias in a ConditionParam and defers to the core overload.
            return source.AddPerson(new ConditionParam(alias), selectionMode, multiselect, factory, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddPerson(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, ITreeFactory factory, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddPerson(new ConditionParam(condition), selectionMode, multiselect, factory, getList, name, title, initControl);
        }

        /// <summary>
        /// factory.BizTitle is read only when title is null, so a null factory fails in this method
        /// only in that case.
        /// </summary>
        public static IFormFieldContainer AddPerson(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, ITreeFactory factory, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // Name falls back to "Person", and title falls back to the factory's BizTitle and then
            // a translated generic label. Customer, Vendor and SaleAgent always pass a non-null
            // name and supply their own translated title, so these defaults mainly serve direct
            // AddPerson callers.
            var field = new FormField
            {
                Name = name ?? "Person",
                Type = FormFieldType.TreeLookup,
                Title = title ?? factory.BizTitle ?? "شخص".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Factory = factory,
                    SelectionMode = selectionMode,
                    MultiSelect = multiselect,
                    GetList = getList
                },
                InitControl = initControl
            };

            // Hands back whatever Add returns for the new field; every overload above passes it
            // straight through.
            return source.Add(field);
        }

        // Customer

        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddCustomer(new ConditionParam(alias), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source, string alias, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // Only the Customer and Vendor groups accept an alias and a condition together,
            // building a two-part ConditionParam; AddPerson has no such overload, so that pairing
            // reaches the core only through these groups.
            return source.AddCustomer(new ConditionParam(alias, condition), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddCustomer(new ConditionParam(condition), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddCustomer(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // The factory is fetched on each call and cast to ITreeFactory; a factory that does
            // not implement it throws InvalidCastException here.
            return source.AddPerson(condition, selectionMode, multiselect, (ITreeFactory)CPersonMgr.GetFactory<ICustomer>(), getList, name ?? "Customer", title ?? "مشتري".Translate(), initControl);
        }

        // Vendor

        public static IFormFieldContainer AddVendor(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddVendor(new ConditionParam(alias), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddVendor(this IFormFieldContainer source, string alias, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddVendor(new ConditionParam(alias, condition), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddVendor(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddVendor(new ConditionParam(condition), selectionMode, multiselect, getList, name, title, initControl);
        }

        public static IFormFieldContainer AddVendor(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, Func<object> getList = null, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // Follows the same path as AddCustomer but uses the vendor factory and the vendor name
            // and title defaults.
            return source.AddPerson(condition, selectionMode, multiselect, (ITreeFactory)CPersonMgr.GetFactory<IVendor>(), getList, name ?? "Vendor", title ?? "فروشنده".Translate(), initControl);
        }

        // SaleAgent

        // The short forms the sale and tax parts call: several agents at a time.
        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, string alias)
            => source.AddSaleAgent(alias, default(ESelectionMode), true);

        /// <summary>
        /// default(ESelectionMode) is the enum's zero value, so both short forms use whichever mode
        /// is numbered 0.
        /// </summary>
        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, Func<object, string> condition)
            => source.AddSaleAgent(condition, default(ESelectionMode), true);

        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, string alias, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddSaleAgent(new ConditionParam(alias), selectionMode, multiselect, name, title, initControl);
        }

        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, Func<object, string> condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            return source.AddSaleAgent(new ConditionParam(condition), selectionMode, multiselect, name, title, initControl);
        }

        public static IFormFieldContainer AddSaleAgent(this IFormFieldContainer source, ConditionParam condition, ESelectionMode selectionMode, bool multiselect, string name = null, string title = null, Action<IFormFieldControl> initControl = null)
        {
            // With sale agents switched off, the container comes back unchanged and no field is
            // added, so callers need no check of their own.
            if (!CPersonMgr.UseSaleAgent)
            {
                return source;
            }

            // Passes null for getList, and the sale-agent overloads take no list parameter, so a
            // sale-agent field never gets a custom list source.
            return source.AddPerson(condition, selectionMode, multiselect, (ITreeFactory)CPersonMgr.GetFactory<ISaleAgent>(), null, name ?? "SaleAgent", title ?? "عامل فروش".Translate(), initControl);
        }

        // CPersonWorkType

        public static IFormFieldContainer AddPersonWorkType(this IFormFieldContainer source, string alias, string title = null)
        {
            return source.AddPersonWorkType(new ConditionParam(alias), title);
        }

        public static IFormFieldContainer AddPersonWorkType(this IFormFieldContainer source, ConditionParam condition, string title = null)
        {
            // The field name is fixed and, unlike the person fields, cannot be overridden. The
            // lookup stores each record's ID, shows its Name and allows several selections.
            // GetList is a lambda, so the name-ordered query runs when the lookup calls it, not
            // when the field is built.
            var field = new FormField
            {
                Name = "PersonWorkType",
                Type = FormFieldType.Lookup,
                Title = title ?? "زمينه فعاليت".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Columns = new ViewColumnCollection
                    {
                        new ViewColumn("Name", "عنوان فعاليت".Translate(), typeof(string), true, true),
                    },
                    MultiSelect = true,
                    ValueMember = "ID",
                    DisplayMember = nameof(CPersonWorkType.Name),
                    GetList = () => CPersonWorkType.GetList()
                }
            };

            return source.Add(field);
        }

        // City

        public static IFormFieldContainer AddCity(this IFormFieldContainer source, string alias, string title = null)
        {
            return source.AddCity(new ConditionParam(alias), title);
        }

        public static IFormFieldContainer AddCity(this IFormFieldContainer source, ConditionParam condition, string title = null)
        {
            // Values and display both read Name from each row returned by
            // GetPersonFieldDistinct("City"), so a selection yields the city text rather than an
            // ID. The list is fetched only when the lookup invokes GetList, and the field name
            // City is fixed as with work types.
            var field = new FormField
            {
                Name = "City",
                Type = FormFieldType.Lookup,
                Title = title ?? "شهر".Translate(),
                Condition = condition,
                Lookup = new LookupInfo
                {
                    Columns = new ViewColumnCollection
                    {
                        new ViewColumn("Name", "شهر".Translate(), typeof(string), true, true),
                    },
                    MultiSelect = true,
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    GetList = () => CPersonMgr.GetPersonFieldDistinct("City"),
                }
            };

            return source.Add(field);
        }
    }
}
