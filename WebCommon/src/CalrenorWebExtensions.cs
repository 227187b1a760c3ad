/*
 * Web-layer extension helpers: a reflection-based property copier, converters that turn form
 * views, fields, lookups and field containers into ViewModel dictionaries for clients, startup
 * hooks that start table-change subscriptions and link them to a registered cache, and a sidebar
 * projector. The converters nest: a container converts its fields and views, and a field converts
 * its lookup. The static AddDefaultPropertiesToDtoMethod hook is shared process-wide and is read
 * by ConvertSideBarDataToViewModel.
 */
using System.Collections;
using Solvorio.Common;
using Microsoft.AspNetCore.Builder;
using WebCommon.Cache;
using WebCommon.SubscribeTableDependencies;

namespace WebCommon;

public static class  CalrenorWebExtensions 
{
	public delegate string[] AddDefaultPropertiesToDTO(object xData);
	/// <summary>
	/// This is assigned by the host; while it is null, sidebar projection uses only the properties
	/// passed in.
	/// </summary>
	public static AddDefaultPropertiesToDTO AddDefaultPropertiesToDtoMethod;
	
	/// <summary>
	/// Copies each public property of the source onto the target property with the same name,
	/// looked up by that name, and returns the target.
	/// </summary>
	public static object CalrenorMapPropertiesFrom(this object xToObj, object xFromObj)
    {
        var lFromType = xFromObj.GetType();
        var lToType = xToObj.GetType();
        var lFromProps = lFromType.GetProperties();
        foreach (var lFromPropInfo in lFromProps)
        {
            var lFromValue = lFromPropInfo.GetValue(xFromObj);
            var lToPropInfo = lToType.GetProperty(lFromPropInfo.Name);
            var lToValue = lToPropInfo.GetValue(xToObj);
            // This compares object references, so boxed value types never match: two boxed ints of
            // 5 are different objects and are copied anyway. Only the same reference, or both
            // null, is skipped.
            if(lFromValue == lToValue)
                continue;
            #region Process  
            // Read-only source properties are skipped. ID is never copied, so the target keeps its
            // identity, and a related CPersistable with ID 0 is not copied.
            if (lFromPropInfo.GetSetMethod() == null)
                continue;
            if(lFromPropInfo.Name.Equals("ID"))
                continue;
            if (lFromValue is CPersistable lRel && lRel.ID == 0)
                continue;
            #region IS COLLECTION
            // Collections are rebuilt as a HashSet, or a List when the target property cannot hold
            // a set, of fresh copies of each item that keep the item's ID, so the target shares no
            // items with the source. The collection takes the source's element type, or its first
            // generic argument.
            if (lFromValue is IEnumerable<object> lOrgList)
            {
                var lOrgCount = lOrgList.ToList()?.Count;
                var arg = lOrgList.GetType().IsArray ? lOrgList.GetType().GetElementType() : lOrgList.GetType().GetGenericArguments().FirstOrDefault();
                // Example: with source List<Order> and a target property of type
                // ICollection<Order>, HashSet<Order> is assignable and a set is built; for a
                // target property of type List<Order> it is not, so a List is built.
                var lCollectionType = (lToPropInfo.PropertyType.IsAssignableFrom(typeof(HashSet<>).MakeGenericType(arg)) ? typeof(HashSet<>) : typeof(List<>)).MakeGenericType(arg);
                var lNewCollection = Activator.CreateInstance(lCollectionType);
                foreach (var item in lOrgList)
                {
                    // Each item is copied recursively into a new instance of its runtime type,
                    // which needs a parameterless constructor. The recursion skips ID, so ID is
                    // set separately afterwards.
                    var targetItem = Activator.CreateInstance(item.GetType());
                    var lNewItem = CalrenorMapPropertiesFrom(targetItem, item);
                    var lIdProp = item.GetType().GetProperty("ID");
                    if (lIdProp?.GetSetMethod() != null)
                        lIdProp.SetValue(lNewItem, lIdProp.GetValue(item));
                    // Add is invoked by reflection because the collection type is known only at
                    // run time.
                    lCollectionType.GetMethod("Add").Invoke(lNewCollection, new object[] { lNewItem });
                }
                lFromValue = lNewCollection;
            }
            #endregion
            lToPropInfo.SetValue(xToObj, lFromValue);
            #endregion

        }
        return xToObj;
    }

	/// <summary>
	/// Columns holds a deferred Select, so each column dictionary is built only when the result is
	/// enumerated, for example when serialized.
	/// </summary>
	public static ViewModel ToViewModel(this IFormView xFormView)
	{
		var lViewClient= new ViewModel();
		lViewClient.Add("ViewType", xFormView.ViewType);
		lViewClient.Add("Name", xFormView.Name);
					
		lViewClient.Add("Columns",
			xFormView.Columns.Select(ss =>
			{
				var lColClient= new ViewModel();
				lColClient.Add("Text", ss.Text);
				lColClient.Add("Name", ss.Name);
				lColClient.Add("Searchable", ss.Searchable);
				lColClient.Add("Width", ss.Width);
				lColClient.Add("Visible", ss.Visible);
				lColClient.Add("FillWidth", ss.FillWidth);
				lColClient.Add("Format", ss.Format);
				lColClient.Add("HasSum", ss.HasSum);
				lColClient.Add("Type", $"{ss.Type}");
				lColClient.Add("Frozen", ss.Frozen);
				lColClient.Add("ToolTipMember", ss.ToolTipMember );
				return lColClient;
			})
		);
		
		return lViewClient;
	}
	public static IEnumerable<ViewModel> ToViewModel(this LookupInfo xLookupInfo)
	{
		if (xLookupInfo == null) return Enumerable.Empty<ViewModel>();
		// DataSource is used when present, otherwise GetList is called; if both are null the
		// result is null, not empty. Each item becomes a Value/Text pair, read by key from a
		// ViewModel or else by property name, and a missing property yields a null value.
		return ((IEnumerable)(xLookupInfo?.DataSource ?? (object)xLookupInfo?.GetList?.Invoke()))?
			.Cast<object>()?
			.Select(ss=>new ViewModel()
			{
				{"Value",ss?.GetType() == typeof(ViewModel)  ? ((ViewModel)ss)[xLookupInfo?.ValueMember ?? ""] : ss?.GetType()?.GetProperty(xLookupInfo?.ValueMember??"")?.GetValue(ss)},
				{"Text",ss?.GetType() == typeof(ViewModel) ? ((ViewModel)ss)[xLookupInfo?.DisplayMember ?? ""]: ss?.GetType()?.GetProperty(xLookupInfo?.DisplayMember??"")?.GetValue(ss) }
			})?.ToList();
	}

	public static ViewModel ToViewModel(this FormField xFormFields, string xFactoryKey)
	{
		if (xFormFields == null)
			return null;
		var lViewClient= new ViewModel();
		lViewClient.Add("Value",xFormFields.Value);
		lViewClient.Add("ValueTitle", xFormFields.ValueTitle);
		lViewClient.Add("Title",xFormFields.Title);
		lViewClient.Add("FromValue", xFormFields.FromValue);
		lViewClient.Add("ToValue",xFormFields.ToValue);
		lViewClient.Add("Name",xFormFields.Name);
		lViewClient.Add("Type",xFormFields.Type);
		// Without a Control, Visible and Enabled default to true.
		lViewClient.Add("Visible",xFormFields.Control?.Visible ?? true);
		lViewClient.Add("Enabled",xFormFields.Control?.Enabled  ?? true );
		lViewClient.Add("IsRange",xFormFields.IsRange);
		lViewClient.Add("DataSource",xFormFields.Lookup?.ToViewModel());
		// SelectionMode is sent as text, and is an empty string when there is no Lookup.
		lViewClient.Add("SelectionMode",$"{xFormFields.Lookup?.SelectionMode}");
		lViewClient.Add("MultiSelect",xFormFields.Lookup?.MultiSelect);
		lViewClient.Add("PickerName", xFactoryKey);
		return lViewClient;

	}
	public static ViewModel ToViewModel(this IFormFieldContainer xFormFieldContainer,Func<LookupInfo,string> xFactoryKey,IEnumerable<FormField> xFields = null)
	{
		if(xFormFieldContainer == null)
			return null;
		var lViewClient= new ViewModel();
		// Passing xFields overrides the container's Fields. The xFactoryKey function receives each
		// field's Lookup, which may be null, and its result becomes that field's PickerName.
		lViewClient.Add("Fields",(xFields ?? xFormFieldContainer?.Fields)?.Select(s=>s.ToViewModel(xFactoryKey(s.Lookup))));
		lViewClient.Add("Views",xFormFieldContainer?.Views?.Select(s=>s.ToViewModel()));
		return lViewClient;
	}


	/// <summary>
	/// Connects the registered cache to the registered table-dependency service so table changes
	/// clear it. This does nothing when CacheType is not a CalrenorCacheService&lt;T&gt;.
	/// </summary>
	public static void UseCalrenorCache<T, TDServiceType,CacheType>(this IApplicationBuilder applicationBuilder, string connectionString = "") where T: IPersistable where TDServiceType:ISubscribeTableDependency where  CacheType:class
	{
		var lServices = applicationBuilder.ApplicationServices;
		var lCacheService = lServices.GetService(typeof(CacheType));
		var lSubscribeTableDependency = lServices.GetService(typeof(TDServiceType));
		// T must match the cache's type argument exactly, or the cast yields null and nothing is
		// linked.
		var lEntityCacheService = (lCacheService as CalrenorCacheService<T>);
		
		lEntityCacheService?.SetTableDependency(lSubscribeTableDependency as ISubscribeTableDependency);
	}

	public static void UseSqlTableDependency<T>(this IApplicationBuilder applicationBuilder, string connectionString = "") where T : ISubscribeTableDependency
	{
		var listEntitiesSubscriber = applicationBuilder.ApplicationServices.GetService(typeof(T)) as ISubscribeTableDependency;
		// If T is not registered, nothing subscribes.
		listEntitiesSubscriber?.SubscribeTableDependency(connectionString);
	}
	
	/// <summary>
	/// Each entry in props becomes a key whose value is read from the same-named property of xData,
	/// or null if there is no such property. An entry of the form "Alias:Prop" stores Prop's value
	/// under Alias; for example, "Customer:CustomerName" stores xData.CustomerName under Customer.
	/// </summary>
	public static ViewModel ConvertSideBarDataToViewModel(this object xData, string[] props)
	{
		var lSidebarObj = new ViewModel();
		var lType = xData.GetType();
		
		if(AddDefaultPropertiesToDtoMethod != null)
		{
			
			// Default properties are appended after the given ones, and Distinct removes repeats
			// while keeping the first occurrence in order.
			string[] lDefaultProps = AddDefaultPropertiesToDtoMethod (xData) ?? [];
			if(lDefaultProps.Length>0)
			{
				var lNewProps = props.ToList();
				lNewProps.AddRange(lDefaultProps);
				props =lNewProps.Distinct().ToArray() ;
			}
		}
		
		foreach (string prop in props)
		{
			if (prop.Contains(":"))
			{
				// Only the first two parts are used: "A:B:C" stores B's value under A.
				var lColParts = prop.Split(':');
				var lMainProp = lColParts[0];
				var lRelProp = lColParts[1];				
				lSidebarObj[lMainProp] = lType.GetProperty(lRelProp)?.GetValue(xData);
			}
			else
				lSidebarObj[prop] = lType.GetProperty(prop)?.GetValue(xData);
		}
		return lSidebarObj;
	}
}
