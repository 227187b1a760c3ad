/*
 * Takes one imported source record, keyed as a type name and a source ID joined by '#', and
 * decides whether it matches an existing persistent object, conflicts with one, or must be
 * created. The constructor resolves the record's CLR type and its match rule, which lists the
 * index fields and conflict fields. CheckConflict builds HQL conditions from the index-field
 * values, queries the database and sets ConflictType, DestObject, DestIds and sometimes
 * ResolvedObject. GetOrNew runs that check and either returns the matched object or builds a new
 * one from the source data, resolving '#' references through the shared Objects dictionary. The
 * Values and Title properties render field values for display, Undo reverts edits, and
 * ApplyResolved puts ResolvedObject in place of the source key wherever Objects refers to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate.Collection;
using Newtonsoft.Json.Linq;
using NHibernate.Mapping;
namespace Solvorio.Kernel
{
    /// <summary>
    /// Holds the state for one source record. Sources and Objects are dictionaries that the caller
    /// passes in for the whole import, so they can be shared between instances.
    /// </summary>
    public class ConflictData
    {
        Type objType;
        IDictionary<string, object> sourceData;
        /// <summary>
        /// Match rule for objType. It is null when neither the customization handler nor the type
        /// supplies one, and CheckConflict then matches through earlier import records instead.
        /// </summary>
        GetOrNewAttribute getOrNewAttribute;
        /// <summary>
        /// Index fields followed by conflict fields. It is empty when there is no match rule, so
        /// every Values property then returns an empty array.
        /// </summary>
        string[] allFields;
        /// <summary>
        /// sourceKey must be present in sources, or the indexer throws. A rule returned by the
        /// customization handler takes precedence. Otherwise an instance is created through the
        /// type's public parameterless constructor and is asked for a rule based on this record's
        /// data.
        /// </summary>
        public ConflictData(string sourceKey, IDictionary<string, IDictionary<string, object>> sources, IDictionary<string, CPersistable> objects, EResolveConflictMethod resolveMethod)
        {
            Sources = sources;
            SourceKey = sourceKey;
            sourceData = sources[sourceKey];
            Objects = objects;
            ResolveMethod = resolveMethod;
            objType = GetType(sourceKey);
            getOrNewAttribute = (GetOrNewAttribute)CKernelMgr.HandleBizCustomization.Handle(null, "GetOrNew", ObjType);
            if (getOrNewAttribute == null)
            {
                getOrNewAttribute = (objType.GetConstructor(Type.EmptyTypes).Invoke(null) as CPersistable).GetOrNewAttribute(SourceData);

            }


                
            List<string> fields = new List<string>();
            if (getOrNewAttribute != null)
            {
                fields.AddRange(getOrNewAttribute.IndexFieldArray);
                fields.AddRange(getOrNewAttribute.ConflictFieldArray);
            }

            this.allFields = fields.ToArray();
            
             
        }
        public string SourceKey { get; set; }
        /// <summary>
        /// Text before the first '#'. For example, "A.B.CItem#42" gives ClassName "A.B.CItem" and
        /// SourceID 42. SourceID throws if the key has no '#' or the ID part is not numeric.
        /// </summary>
        public string ClassName { get { return SourceKey.Split('#')[0]; } }
        public int SourceID { get { return Convert.ToInt32(SourceKey.Split('#')[1]); } }
        public Type ObjType { get { return objType; } }
        public IDictionary<string, object> SourceData { get { return sourceData; } }
        public IDictionary<string, IDictionary<string, object>> Sources { get; set; }
        /// <summary>
        /// One entry per field of allFields, in the same order. Persistable values appear as their
        /// LogDescription in braces, and other values go through Convert.ToString, which turns null
        /// into an empty string.
        /// </summary>
        public string[] SourceValues
        {
            get
            {
                List<string> values = new List<string>();
                foreach (var f in allFields)
                {
                    var o = GetSourceValue(f);
                    values.Add(o is CPersistable ? "{"+(o as CPersistable).LogDescription+"}" : Convert.ToString(o));
                }
                return values.ToArray();
            }
        }
        /// <summary>
        /// Each value is followed by a space, so the result ends with a trailing space. It is null
        /// when there are no values.
        /// </summary>
        public string SourceTitle
        {
            get
            {
                string t = null;
                foreach (var s in SourceValues)
                    t = t + s + " ";
                return t;
            }
        }
        /// <summary>
        /// With a matched DestObject, values come from its loaded state rather than its current
        /// properties. With only DestIds, which means several candidates matched, a single "{...}"
        /// placeholder is shown instead.
        /// </summary>
        public string[] DestValues
        {
            get
            {
                List<string> values = new List<string>();
                if (DestObject != null)
                {
                    foreach (var f in allFields)
                    {
                        var o = GetDestLoadedValue(f);
                        values.Add(o is CPersistable ? "{" + (o as CPersistable).LogDescription + "}" : Convert.ToString(o));

                    }
                }
                else if (DestIds != null)
                    values.Add("{...}");
                return values.ToArray();
            }
        }
        public string DestTitle
        {
            get
            {
                string t = null;
                foreach (var s in DestValues)
                    t = t + s + " ";
                return t;
            }
        }
        /// <summary>
        /// Null whenever HasError is true. A ResolvedID of 0, which also covers a missing
        /// ResolvedObject, gives a fixed label for a new object instead of a number.
        /// </summary>
        public string ResolvedIDTitle
        {
            get
            {
                if (!HasError)
                {

                    if (this.ResolvedID != 0)
                        return this.ResolvedID.ToString();
                    else
                        return "جديد";
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Empty when HasError is true. GetResolvedValue returns null for a missing ResolvedObject,
        /// so each entry is then an empty string.
        /// </summary>
        public string[] ResolvedValues
        {
            get
            {
                List<string> values = new List<string>();
                if (!HasError)
                {
                    
                    
                        foreach (var f in allFields)
                        {
                            var o = GetResolvedValue(f);
                            values.Add(o is CPersistable ? "{" + (o as CPersistable).LogDescription + "}" : Convert.ToString(o));
                        }
                    
                }
                return values.ToArray();

            }
        }
        public string ResolvedTitle
        {
            get
            {
                string t = null;
                foreach (var s in ResolvedValues)
                    t = t + s + " ";
                return t;
            }
        }
        public string[] AllFields { get { return allFields; } }
        public IDictionary<string, CPersistable> Objects { get; set; }
        public CPersistable DestObject { get; set; }
        public int DestID
        {
            get
            {
                return DestObject == null ? 0 : DestObject.ID;
            }
        }
        /// <summary>
        /// Filled only by CheckConflict, when several database rows match and no saved resolution
        /// exists.
        /// </summary>
        public int[] DestIds { get; set; }


        public EResolveConflictMethod ResolveMethod { get; set; }
        public EConflictType ConflictType { get; set; }
        /// <summary>
        /// Any conflict type other than NoConflict and ConflictWithNew is an error. ConflictWithNew
        /// is an error only when the match rule's ConflictOptions is ERROR.
        /// </summary>
        public bool HasError
        {
            get
            {
                return (ConflictType == EConflictType.ConflictWithNew && getOrNewAttribute.ConflictOptions == EGetOrNewConflictOptions.ERROR) || ConflictType != EConflictType.ConflictWithNew && ConflictType != EConflictType.NoConflict;
            }
        }
        public bool HasConflict
        {
            get
            {
                return ConflictType != EConflictType.NoConflict;
            }
        }
        public string Message
        {
            get
            {
                return CalrenorOther.GetEnumDescription<EConflictType>(ConflictType);
            }
        }
        public CPersistable NewObject { get; set; }
        public int NewID { get { return NewObject == null ? 0 : NewObject.ID; } }


        public CPersistable ResolvedObject { get; set; }
        public int ResolvedID { get { return ResolvedObject == null ? 0 : ResolvedObject.ID; } }
        /// <summary>
        /// Builds an assembly-qualified name by taking the namespace part, everything before the
        /// last '.', as the assembly name. For example, "A.B.CItem#5" becomes "A.B.CItem, A.B". The
        /// method throws if the type cannot be loaded, and it needs both a '#' and a '.' in the
        /// key.
        /// </summary>
        public static Type GetType(string key)
        {
            var className = key.Split('#')[0];
            var id = key.Split('#')[1];

            className = System.Reflection.Assembly.CreateQualifiedName(className.Substring(0, className.LastIndexOf('.')), className);

            var objType = Type.GetType(className);

            if (objType == null)
                throw new Exception("Cannot load type " + className);
            return objType;
        }
        public object GetSourceValue(string field)
        {
            return getSourceValue(SourceKey, field);

        }
        /// <summary>
        /// field may be a dotted path, and spaces are removed first. The first segment is read from
        /// the data of the record given by key. A missing "ID" falls back to the ID text from the
        /// key. The first segment must name a property of that record's type, because its
        /// definition is used to parse enum strings.
        /// </summary>
        public object getSourceValue(string key, string field)
        {
            var fields = field.Replace(" ", "").Split('.');
            IDictionary<string, object> sourceData = key == SourceKey ? SourceData : Sources[key];
            var sourceValue = sourceData.ContainsKey(fields[0]) ? sourceData[fields[0]] : fields[0] == "ID" ? key.Split('#')[1] : null;
            var prpDef = TypeDescriptor.GetProperties(key == SourceKey ? objType : GetType(key))[fields[0]];

            if (prpDef.PropertyType.IsEnum)
                sourceValue = Enum.Parse(prpDef.PropertyType, sourceValue as string);



            // Strings containing '#' are references to other records, and a leading '*' is ignored
            // here. An entry already in Objects is used as an object and the rest of the path is
            // read from it. An entry found only in Sources is read recursively, or its raw
            // dictionary is returned. For example, "Customer.Name" with the value "X.CCustomer#7"
            // reads Name from Objects["X.CCustomer#7"] when that entry exists.
            if (sourceValue is string && Convert.ToString(sourceValue).Contains("#"))
            {

                var skey = sourceValue as string;
                if (skey.StartsWith("*"))
                    skey = skey.Substring(1);
                if (Objects.ContainsKey(skey))
                {

                    sourceValue = Objects[skey];
                    if (fields.Length > 1)
                        sourceValue = GetObjectValue(sourceValue, field.Substring(field.IndexOf('.') + 1));
                }
                else if (Sources.ContainsKey(skey))
                {
                    if (fields.Length > 1)
                        sourceValue = getSourceValue(skey, field.Substring(field.IndexOf('.') + 1));
                    else
                        sourceValue = Sources[skey];
                }
            }
            return sourceValue;
        }
        public object GetDestLoadedValue(string field)
        {
            if (DestObject == null) return null;
            var fields = field.Replace(" ", "").Split('.');
            var prpDef = TypeDescriptor.GetProperties(this.objType)[fields[0]];
            // Reads from DestObject's loaded state instead of its current property value, so edits
            // such as those made by UseSource resolution do not show here.
            object o = DestObject.GetLoadedState(fields[0]);
            for (int i = 1; i < fields.Length; i++)
            {
                if (i < fields.Length - 1)
                    o = (o as CPersistable).GetLoadedState(fields[i]);
            }
            return o;
        }
        /// <summary>
        /// Walks the dotted path through property descriptors. It returns null for a null obj or an
        /// unknown first segment, but later segments must exist.
        /// </summary>
        public object GetObjectValue(object obj, string field)
        {
            if (obj == null) return null;
            var fields = field.Replace(" ", "").Split('.');
            var prpDef = TypeDescriptor.GetProperties(obj)[fields[0]];

            object o = prpDef != null ? prpDef.GetValue(obj) : null;

            for (int i = 1; i < fields.Length; i++)
            {
                prpDef = TypeDescriptor.GetProperties(o)[fields[i]];
                o = prpDef.GetValue(o);
            }
            return o;
        }
        /// <summary>
        /// Walks to the object that owns the last segment and assigns the value there. IConvertible
        /// values are converted to the property type, using the underlying type for a nullable
        /// property. For example, the string "5" becomes 5 for an int? property, while null is
        /// assigned unchanged.
        /// </summary>
        public void SetObjectValue(object obj, string field, object v)
        {
            if (obj == null) return;
            var fields = field.Replace(" ", "").Split('.');
            for (int i = 0; i < fields.Length; i++)
            {
                var prpDef = TypeDescriptor.GetProperties(obj)[fields[i]];
                if (i < fields.Length - 1)
                    obj = prpDef.GetValue(obj);
                else
                {
                    if (v is IConvertible)
                        v = Convert.ChangeType(v, Nullable.GetUnderlyingType(prpDef.PropertyType) ?? prpDef.PropertyType);
                    prpDef.SetValue(obj, v);
                }
            }

        }
        public object GetDestValue(string field)
        {
            return GetObjectValue(DestObject, field);
        }
        public object GetResolvedValue(string field)
        {
            return GetObjectValue(ResolvedObject, field);
        }
        /// <summary>
        /// Declared type at the end of the dotted path, starting from the type named in key. Every
        /// segment must exist.
        /// </summary>
        Type getFieldType(string key, string field)
        {
            var fields = field.Split('.');
            var type = TypeDescriptor.GetProperties(GetType(key))[fields[0]].PropertyType;
            for (int i = 1; i < fields.Length; i++)
            {
                type = TypeDescriptor.GetProperties(type)[fields[i]].PropertyType;
            }
            return type;
        }
        /// <summary>
        /// Produces one HQL condition per field. Each value is taken from obj if given, otherwise
        /// from ResolvedObject, otherwise from the source record. The method returns null when any
        /// value is an unsaved persistable, because such a value has no ID to compare.
        /// </summary>
        string[] getOrNewConditions(string key, string[] fields, string alias = "{0}",bool forindex=true,object obj=null)
        {

            List<string> conditions = new List<string>();
            // Generic documents whose DocType is "Journal" are matched as journals, so their
            // ClassName condition uses the journal class name instead of the source value.
            var isJournal = key.StartsWith("Solvorio.Kernel.CGenericDoc") && Convert.ToString(getSourceValue(key, "DocType"))=="Journal";

            foreach (var p in fields)
            {
                var cval = obj!=null? GetObjectValue(obj, p): (ResolvedObject != null) ? GetResolvedValue(p) : getSourceValue(key, p);
                string con = null;
                if (isJournal && p == "ClassName")
                    cval = "Solvorio.Book.CJournal";

                if (cval is IPersistable && (cval as IPersistable).IsNew)
                    return null;

                // An empty RootTags adds no condition. Otherwise the object's Path must start with
                // the Path of a parentless root whose Tags contain any of the comma-separated
                // tags. For example, "a,b" produces "root.Tags Like '%a%' Or root.Tags Like
                // '%b%'". Single quotes are doubled first.
                if (p == "RootTags")
                {
                    if (CalrenorOther.Empty(Convert.ToString(cval)))
                        continue;
                    string[] tags = Convert.ToString(cval).Replace("'", "''").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    con += alias + string.Format(@".Path like 
                        (Select root.Path From {0} root Where root.Parent Is Null And 
                              (root.Tags Like '%{1}%') take 1)
                              +'%'", objType, string.Join("%' Or root.Tags Like '%",tags));
                }
                else if (cval is CPersistable)
                    con += alias + "." + p + ".ID=" + (cval as IPersistable).ID;
                else if (cval == null)
                    con += alias + "." + p + " is NULL";
                else
                {

                    // The condition's form depends on the field's declared type. Bools treat NULL
                    // as false, and enums match when any flag bit is shared. Dates compare to the
                    // second, and strings compare trimmed with NULL treated as empty. Non-nullable
                    // value types treat NULL as 0.
                    Type ptype = getFieldType(key, p);
                    if (ptype == typeof(bool))
                        con += "IsNull(" + alias +"."+ p + ",0)" + ((bool)cval == true ? "<>" : "=") + "0";
                    else if (ptype.IsEnum)
                        con += "(" + alias + "." + p + " & " + Convert.ToString((int)cval) + ")<>0";
                    else if (ptype == typeof(DateTime))
                        con += alias + "." + p + "='" +  ((DateTime)cval).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    else if (ptype == typeof(string))
                        con += "LTrim(RTrim(IsNull("+ alias + '.' + p + ",'')))=LTrim(RTrim('" + Convert.ToString(cval ?? "").Replace("'", "''") + "'))";
                    else if (ptype.IsValueType && (!ptype.IsGenericType || ptype.GetGenericTypeDefinition() != typeof(Nullable<>)))
                        con += "IsNull(" + alias + '.' + p + ",0)=" + Convert.ToString(toFieldValue(cval ?? 0, ptype));
                    else
                    {
                        var fval = toFieldValue(cval, ptype);
                        if (fval is string)
                            con += alias + "." + p + "='" + (fval as string).Replace("'", "''") + "'";
                        else
                            con += alias + "." + p + "=" + fval;
                    }
                }
                conditions.Add(con);
            }
            return conditions.ToArray();
        }
        /// <summary>
        /// Converts a value to the non-enum value type of the field, unwrapping nullable types
        /// first. For example, "12" with int? gives 12. Enums, reference types and non-convertible
        /// values are returned unchanged.
        /// </summary>
        static object toFieldValue(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsValueType && !t.IsEnum && value is IConvertible)
                return Convert.ChangeType(value, t);
            return value;
        }
        /// <summary>
        /// Without a match rule, the record only reuses an earlier import. The newest object
        /// recorded in ImportDataItem for this SourceID becomes DestObject, and either way the
        /// outcome is NoConflict. An existing ResolvedObject skips that lookup.
        /// </summary>
        public void CheckConflict(DBSession dbs)
        {
            if (getOrNewAttribute == null)
            {
                if (this.ResolvedObject != null)
                    return;
                var existings = dbs.GetList<int>("Select Distinct o.ID From " + ClassName + " o Where o.ID In (Select ii.ImportID From ImportDataItem ii Where ii.ExportID=" + this.SourceID + ") Order By o.ID Desc");
                if (existings.Count > 0)
                {
                    this.DestObject = getObject(existings[0], dbs);
                    ConflictType = EConflictType.NoConflict;
                    return;

                }
                else
                {
                    ConflictType = EConflictType.NoConflict;
                    return;
                }

            }
            if (getOrNewAttribute.MatchOptions == EGetOrNewMatchOptions.NONE || getOrNewAttribute.IndexFieldArray.Length == 0)
            {
                ConflictType = EConflictType.NoConflict;
                return;
            }
            var sourceKey = SourceKey;
            var destType = objType;

            var getOrNewAtt = this.getOrNewAttribute;

            string[] indexFields = getOrNewAtt.IndexFieldArray;
            string[] conflictFields = getOrNewAtt.ConflictFieldArray;
            var alias = "o";
            // Handles a record that is matched through a parent record. The parent's type name is
            // read from CheckByClass and its ID from CheckByID, and then the parent's type and
            // match rule are used. A parent field equal to CheckByProperty is replaced by that
            // property followed by each child field. For example, "Lines" with child field "Code"
            // becomes "Lines.Code". The selected ID then becomes o.Lines.ID.
            if (getOrNewAttribute.CheckByClass != null && this.ResolvedObject == null)//Match for child src bases on property in parent
            {
                var reqtype = getSourceValue(SourceKey, getOrNewAttribute.CheckByClass);

                if (!sourceKey.StartsWith(reqtype + "#"))
                {
                    sourceKey = reqtype + "#" + getSourceValue(SourceKey, getOrNewAttribute.CheckByID).ToString();


                    destType = GetType(sourceKey);
                    if (!Sources.ContainsKey(sourceKey))
                    {
                        throw new Exception("Cannot find object " + sourceKey + " in the dictionary \n " + "آبجکت داده شده در فايل اکسپورت پيدا نشد".Translate());
                    }
                    getOrNewAtt = (destType.GetConstructor(Type.EmptyTypes).Invoke(null) as CPersistable).GetOrNewAttribute(Sources[sourceKey]);
                    var lindexFields = new List<string>(getOrNewAtt.IndexFieldArray);
                    if (lindexFields.Contains(getOrNewAttribute.CheckByProperty))
                    {
                        lindexFields.Remove(getOrNewAttribute.CheckByProperty);
                        foreach (var f in indexFields)
                            lindexFields.Add(getOrNewAttribute.CheckByProperty + "." + f);
                    }
                    indexFields = lindexFields.ToArray();
                    var lconflictFields = new List<string>(getOrNewAtt.ConflictFieldArray);
                    if (lconflictFields.Contains(getOrNewAttribute.CheckByProperty))
                    {
                        lconflictFields.Remove(getOrNewAttribute.CheckByProperty);
                        foreach (var f in conflictFields)
                            lconflictFields.Add(getOrNewAttribute.CheckByProperty + "." + f);
                    }
                    conflictFields = lconflictFields.ToArray();
                    alias = alias + "." + getOrNewAttribute.CheckByProperty;

                }
            }

            // A null result means an index value refers to an unsaved object. No existing row can
            // match that, so the record is treated as having no conflict.
            var conditions = getOrNewConditions(sourceKey, indexFields, "o");
            if (conditions == null)
            {
                ConflictType = EConflictType.NoConflict;
                return;
            }

            // For financial document types, rows already imported under a different export ID are
            // left out of the candidates.
            var nmatch = "Not Exists (Select ii.ImportID From ImportDataItem ii Where ii.ExportID<>" + this.SourceID + " And ii.ImportID=" + alias + ".ID)";
            var qhql = "Select " + alias + ".ID From " + destType + " o Where " + string.Join(" And ", conditions);
            if (typeof(CFinDoc).IsAssignableFrom(destType))
                qhql = qhql + " And " + nmatch;
            // FlushMode.Never stops the query from flushing pending session changes, such as
            // objects built earlier in this import.
            var matchedIds = dbs.Session.CreateQuery(qhql).SetFlushMode(NHibernate.FlushMode.Never).List<int>();
            // When several rows match, the newest row already imported for this same SourceID is
            // chosen if there is one.
            if (matchedIds.Count > 1)
            {
                var list = dbs.GetList<int>("Select Distinct o.ID From " + ClassName + " o Where o.ID In (Select ii.ImportID From ImportDataItem ii Where ii.ExportID=" + this.SourceID + ") Order By o.ID Desc");
                if (list.Count > 0)
                    matchedIds = new List<int>() { list[0] };
            }
            // The outcome is decided in this order. Several matches with no saved resolution give
            // MultiMatchFound. No match where one is required gives NoMatchFound. One match while
            // ResolvedObject is still new gives ConflictWithNew. One match that differs from a
            // saved ResolvedObject gives MultiMatchFound without DestIds, and the same ID gives
            // NoConflict. Several matches with a saved resolution, or no match when none is
            // required, reach the end as NoConflict.
            if (matchedIds.Count > 1 && ((ResolvedObject == null || ResolvedObject.IsNew)))
            {
                this.DestIds = new List<int>(matchedIds).ToArray();
                this.ConflictType = EConflictType.MultiMatchFound;
                return;
            }
            else if (matchedIds.Count == 0 && getOrNewAttribute.MatchOptions == EGetOrNewMatchOptions.REQUIRE)
            {
                ConflictType = EConflictType.NoMatchFound;

                return;
            }
            else if (matchedIds.Count == 1 && this.ResolvedObject != null && this.ResolvedObject.IsNew)
            {
                ConflictType = EConflictType.ConflictWithNew;
                return;
            }
            else if (matchedIds.Count == 1 && this.ResolvedObject != null && !this.ResolvedObject.IsNew && matchedIds[0] != this.ResolvedObject.ID)
            {

                ConflictType = EConflictType.MultiMatchFound;
                return;

            }
            else if (matchedIds.Count == 1 && this.ResolvedObject != null && !this.ResolvedObject.IsNew && matchedIds[0] == this.ResolvedObject.ID)
            {

                ConflictType = EConflictType.NoConflict;
                return;

            }
            else if (matchedIds.Count == 1)
            {
                int id = matchedIds[0];
                this.DestObject = getObject(id, dbs);
                if (conflictFields != null && conflictFields.Length > 0)
                {
                    conditions = getOrNewConditions(sourceKey, conflictFields, "o", false);
                    // A conflict means the matched row does not satisfy every conflict-field
                    // condition, so at least one conflict field differs from the source. A null
                    // condition list never counts as a conflict.
                    bool conflict = conditions != null && dbs.Session.CreateQuery("Select " + alias + ".ID From " + destType + " o Where o.ID=" + id + " And Not (" + string.Join(" And ", conditions) + ")").SetFlushMode(NHibernate.FlushMode.Never).List().Count > 0;
                    if (conflict)
                    {
                        // OVERRIDE presets ResolvedObject to the matched object. ResolveMethod can
                        // still replace that choice below, and otherwise the outcome stays
                        // ConflictWithNew with that preset.
                        if (getOrNewAtt.ConflictOptions == EGetOrNewConflictOptions.OVERRIDE)
                        {
                            this.ResolvedObject = this.DestObject;
                            
                        }

                        if (this.ResolveMethod == EResolveConflictMethod.UseDest)
                        {
                            ResolvedObject = this.DestObject;
                            ConflictType = EConflictType.NoConflict;
                            return;
                        }
                        else if (this.ResolveMethod == EResolveConflictMethod.UseSource)
                        {
                            // UseSource keeps the matched object but copies the source's
                            // conflict-field values onto it. This changes a loaded entity, and
                            // Undo reverts it through UndoDirty.
                            ResolvedObject = this.DestObject;
                            foreach (var p in conflictFields)
                            {
                                SetObjectValue(this.ResolvedObject, p, GetSourceValue(p));
                            }
                            ConflictType = EConflictType.NoConflict;
                            return;
                        }
                        else
                            ConflictType = EConflictType.ConflictWithNew;
                    
                        
                        return;
                    }

                }
            }
            ConflictType = EConflictType.NoConflict;

        }
        /// <summary>
        /// Always loads by objType, even when CheckConflict matched against a parent type.
        /// </summary>
        CPersistable getObject(int id, DBSession dbs)
        {
            return (CPersistable)dbs.Get(this.objType, id);
        }
        /// <summary>
        /// Every key in data must be a property of the type, or an exception is thrown. Null values
        /// and JArray values leave the property unset. Strings of up to 100 characters that contain
        /// '#' and start with the program's namespace prefix, optionally after '*', are looked up
        /// in Objects. A '*' allows a missing entry, which assigns null.
        /// </summary>
        CPersistable newObject(Type objType, IDictionary<string, object> data)
        {
            CPersistable obj = objType.GetConstructor(Type.EmptyTypes).Invoke(null) as CPersistable;
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            foreach (var d in data)
            {
                object v = d.Value;
                bool isArray = v is JArray;
                bool isPersistable = !isArray && v is string && (v as string).Length <= 100 && (v as string).Contains("#") && ((v as string).StartsWith("Solvorio.") || (v as string).StartsWith("*Solvorio."));
                string pName = d.Key;
                PropertyDescriptor prpDef = props[pName];

                if (prpDef == null)
                    throw new Exception("Cannot find Property " + pName + " in " + objType.FullName);
                if (v != null)
                {
                    if (isPersistable)
                    {
                        var key = v as string;
                        var nonnull = key.StartsWith("*");
                        if (nonnull)
                            key = key.Substring(1);
                        CPersistable vv;
                        if (!this.Objects.TryGetValue(key, out vv) && !nonnull)
                            throw new Exception("Cannot find object " + key + " in the dictionary \n " + "آبجکت داده شده در فايل اکسپورت پيدا نشد ممکن است تاريخ آبجکت بعد از محدوده زماني فايل باشد".Translate());
                        v = vv;

                        prpDef.SetValue(obj, v);
                    }
                    else if (!isArray)
                    {

                        // Other values are converted by property type. Enums are parsed by name,
                        // byte arrays are decoded from Base64, and everything else goes through
                        // Convert.ChangeType to the underlying type.
                        if (prpDef.PropertyType.IsEnum)
                            v = Enum.Parse(prpDef.PropertyType, v as string);
                        else if (prpDef.PropertyType == typeof(byte[]))
                            v = Convert.FromBase64String(Convert.ToString(v));
                        else
                            v = Convert.ChangeType(v, Nullable.GetUnderlyingType(prpDef.PropertyType) ?? prpDef.PropertyType);
                        prpDef.SetValue(obj, v);
                    }

                }

            }
            return obj;
        }

        /// <summary>
        /// A new object is built when nothing matched or when any conflict was found. If a conflict
        /// was found on a matched object, both objects exist and DestObject is still the one
        /// returned.
        /// </summary>
        public CPersistable GetOrNew(DBSession dbs)
        {
            CheckConflict(dbs);
            this.NewObject = ((this.DestObject == null || this.HasConflict)) ? newObject(objType, this.SourceData) : null;
            return DestObject ?? NewObject;


        }
        /// <summary>
        /// Lists all stored objects of ClassName with their match fields, each as an ID and a
        /// space-joined Title. It returns null when there are no fields. Persistable fields are
        /// left-joined under "f_alias". For example, fields Code and Customer produce "Select
        /// o.ID,o.Code,Customer_alias From … o left join o.Customer Customer_alias Order By
        /// o.Code,Customer_alias".
        /// </summary>
        public IList GetObjectList(DBSession dbs)
        {
            
            string ssql = null;
            if (allFields.Length == 0) { return null; }
            var props = TypeDescriptor.GetProperties(objType);
            foreach(var f in allFields)
            {
                if (f == "RootTags") continue;
                if (ssql != null)
                    ssql += ",";
                ssql += "{0}." + f;
            }
            string joins = null;
            foreach(var f in allFields)
            {
                var prop = props[f];
                if (prop != null && prop.PropertyType.IsSubclassOf(typeof(CPersistable)))
                {
                    joins = joins + " left join {0}." + f + " " + f + "_alias";
                    ssql = ssql.Replace("{0}." + f, f + "_alias");
                }
            }

            var q = dbs.Session.CreateQuery(string.Format("Select {0}.ID," + ssql +" From " + ClassName + " {0} " + joins + " Order By " + ssql, "o"));
            var list = q.SetCacheMode(NHibernate.CacheMode.Ignore).SetFlushMode(NHibernate.FlushMode.Never).List();

            var l = new List<object>();
            foreach (object[] oo in list)
            {
                var s = "";
                for(int i = 1; i < oo.Length; i++)
                {
                    if (oo[i] is CPersistable)
                        s = s + (oo[i] as CPersistable).LogDescription;
                    else
                        s = s + Convert.ToString(oo[i]);
                    s = s + " ";
                }
                l.Add(new { ID = Convert.ToInt32(oo[0]), Title = s });
            }
            return l;
        }




        /// <summary>
        /// Writes the source values back onto NewObject, resolving references through
        /// GetSourceValue and skipping array values. It then asks DestObject to undo its dirty
        /// changes.
        /// </summary>
        public void Undo()
        {
            if (NewObject != null)
            {
                foreach (var d in SourceData)
                {
                    object sourceValue = GetSourceValue(d.Key);

                    if (sourceValue is JArray)
                        continue;
                    SetObjectValue(NewObject, d.Key, sourceValue);
                }
            }
            if (DestObject != null)
                DestObject.UndoDirty();
        }
        /// <summary>
        /// Puts target in place of the object stored under srcKey, then repoints every mapped
        /// entity property and collection in all of Objects that refers to the old object.
        /// Comparison is by reference. Collections are changed with their Remove and Add methods,
        /// looked up by the old object's runtime type.
        /// </summary>
        void replaceObject(string srcKey, CPersistable target)
        {
            var src = this.Objects[srcKey];
            this.Objects[srcKey] = target;

            foreach (var obj in this.Objects)
            {

                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj.Value);
                foreach (Property mapping in HBFactory.Instance().Config.GetClassMapping(obj.Value.GetType()).PropertyClosureIterator)
                {
                    if (mapping.Type.IsEntityType || mapping.Type.IsCollectionType)
                    {
                        var prpDef = props[mapping.Name];
                        var v = prpDef.GetValue(obj.Value);
                        if (v is IPersistable && v == src)
                            prpDef.SetValue(obj.Value, target);
                        else if (v is IEnumerable)
                        {
                            bool isTargetInTheCollection = false;
                            foreach (var o in (v as IEnumerable))
                            {
                                if (o is IPersistable && o == src)
                                {
                                    isTargetInTheCollection = true;
                                    break;
                                }
                            }
                            if (isTargetInTheCollection)
                            {
                                v.GetType().GetMethod("Remove", new Type[] { src.GetType() }).Invoke(v, new object[] { src });
                                v.GetType().GetMethod("Add", new Type[] { src.GetType() }).Invoke(v, new object[] { target });
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Puts ResolvedObject in place of this record's object wherever Objects refers to it, so
        /// CheckConflict or GetOrNew should have set it first.
        /// </summary>
        public void ApplyResolved()
        {
            this.replaceObject(this.SourceKey, this.ResolvedObject);
        }
    }
}
