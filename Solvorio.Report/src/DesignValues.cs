/*
 * Keeps a static registry of named design values. Each value pairs a field type with a dotted
 * member-access statement that reflection evaluates at run time. The registry starts with two date
 * entries and grows through RegisterDesignValue. GetList filters it by field type, and Get finds
 * an entry by name. DesignValue.Execute splits the statement, loads an assembly from its leading
 * segments and resolves a type, then walks methods and properties from there. The instance Execute
 * wraps that walk so that any exception becomes null.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Reflection;

namespace Solvorio.Report 
{
    public class DesignValues: BindingList<DesignValue>
    {
        /// <summary>
        /// The static initializer seeds the registry, so FYearStartDate and FYearEndDate resolve as
        /// soon as the type is loaded; their names must match the strings used by those properties.
        /// </summary>
        private static DesignValues list=new DesignValues()
                                             {
                                                 new DesignValue("FYearStartDate",EFieldType.Date,"Solvorio.Kernel.CKernelMgr.Instance().CurrentYear.StartDate","ابتداي سال مالي"),
                                                 new DesignValue("FYearEndDate",EFieldType.Date, "Solvorio.Kernel.CKernelMgr.Instance().CurrentYear.EndDate", "انتهاي سال مالي")
                                             };
        /// <summary>
        /// Only code inside this class can create the collection, so the static list is the only
        /// registry.
        /// </summary>
        private DesignValues()
        {
        }


        public static void RegisterDesignValue(DesignValue rtv)
        {
         
            if (list == null)
                list = new DesignValues();
            // Names are not checked for duplicates; Get returns the first match, so a later entry
            // with an existing name is never found.
            list.Add(rtv);
        }
        public static IList<DesignValue> GetList(EFieldType fieldType)
        {
            List<DesignValue> ClassList = new List<DesignValue>();
            // Every result starts with a placeholder that has a null name and null statement, so
            // the list is never empty, and the placeholder's HasValue is false.
            ClassList.Add(new DesignValue(null, fieldType, null, ""));
            foreach (DesignValue rtv in DesignValues.list)
            {
                if (rtv.Type == fieldType)
                    ClassList.Add(rtv);
            }
            return ClassList;
        }
        /// <summary>
        /// Uses a linear, case-sensitive comparison and returns null when no entry matches.
        /// </summary>
        public static DesignValue Get(string name)
        {
            foreach (DesignValue rtv in list)
            {
                if (rtv.Name == name)
                    return rtv;
            }
            return null;
        }

        public static DesignValue FYearStartDate { get { return Get("FYearStartDate"); } }

        public static DesignValue FYearEndDate { get { return Get("FYearEndDate"); } }

    }

    public class DesignValue
    {
        private EFieldType type;
        private string statement;
        private string title;

        /// <summary>
        /// Resolves a dotted path: loads the longest leading assembly prefix found (skipping the
        /// bare "Solvorio"), takes the next segment as a type, then walks the remaining members.
        /// E.g. "Solvorio.Kernel.CKernelMgr.Instance().CurrentYear.StartDate" loads assembly
        /// "Solvorio.Kernel", type Solvorio.Kernel.CKernelMgr, then calls Instance(), reads
        /// CurrentYear and StartDate.
        /// </summary>
        public static object Execute(string statement)
        {
            if (statement == null)
                return null;
            var s = statement.Split('.');
            System.Reflection.Assembly asm = null;
            int i = 0;
            string name = null;
            // Each pass adds one segment to the prefix. The loop ends after the first prefix that
            // loads, and the for-increment leaves i on the next segment. For
            // "Solvorio.Kernel.CKernelMgr...", the assembly loads at i=1 and i becomes 2, which
            // points at "CKernelMgr".
            for (; i < s.Length && asm == null; i++)
            {
                name = name == null ? s[i] : name + "." + s[i];
                if (name != "Solvorio")
                {
                    try
                    {
                        // A load failure is swallowed so that the next, longer prefix is tried.
                        asm = Assembly.Load(name);
                    }
                    catch
                    {
                    }
                }                
            }
            // The segment directly after the assembly prefix is the type name within that
            // namespace.
            var type = asm.GetType(name + "." + s[i]);
            if (type == null)
                throw new Exception("Cannoe evaluate report design value expression " + statement);
            // Because obj starts as null, the first member is invoked as a static member of the
            // resolved type.
            object obj = null;
            // Skips past the type segment to the first member.
            i++;
            for (; i < s.Length; i++)
            {
                MethodInfo method = null;
                PropertyInfo prop = null;
                // After the first member, each segment is resolved on the runtime type of the
                // previous result.
                if (obj != null)
                    type = obj.GetType();
                // A segment ending in "()" is looked up as a method with its parentheses removed;
                // otherwise it is looked up as a property.
                if (s[i].EndsWith("()"))
                    method = type.GetMethod(s[i].Replace("()", ""));
                if (method == null)
                    prop = type.GetProperty(s[i]);
                // A failing member stops the walk and null is returned.
                try
                {
                    if (method != null)
                        obj = method.Invoke(obj, null);
                    else if (prop != null)
                        obj = prop.GetValue(obj, null);
                }
                catch
                {
                    return null;
                }
            }
            // Returns the value of the last member, or null when the statement names only a type.
            return obj;
        }

        public DesignValue()
        {
        }        
        public DesignValue(string name, EFieldType type,string statement, string title)
        {
            Name = name;
            this.type = type;
            this.statement = statement;
            this.title = title;
        }

        public string Name
        {
            get;
            set;
        }

        public EFieldType Type
        {
            get { return type; }
            set { type = value; }
        }
        public string Statement
		{
			get {return statement;}
			set {statement = value;}
		}

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// Also catches the exception thrown when the type cannot be found, so callers always get
        /// either a value or null.
        /// </summary>
        public object Execute()
        {
            try
            {
                return DesignValue.Execute(statement);
            }
            catch 
            {
                return null;
            }
        }
        /// <summary>
        /// True only for a non-empty statement, which makes it false for the placeholder that
        /// GetList adds.
        /// </summary>
        public bool HasValue
        {
            get
            {
                return !string.IsNullOrEmpty(statement);
            }
        }
    }
}
