/*
 * Imports objects from an XML file and saves them in one DBSession that is committed at the end.
 * The file name gives both the assembly to load and the namespace of the types. Each element whose
 * name is a type becomes an instance: simple child elements fill its properties, and an "object"
 * attribute holding JSON points to an existing entity. The instance is saved before its nested
 * elements are parsed, so children can point to it through Parent. The namespace, assembly and
 * result list are static and set by ImportObjects, so parse and getClassType depend on that call
 * having run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.IO;
using NHibernate;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Solvorio.Common
{
    public class ObjectReader
    {
        static string nameSpace;
        static Assembly assembly;
        static List<Object> returnObjects;
        /// <summary>
        /// Sets each collected value on the property of the same name, saves the object, and then
        /// records the new ID for every "param" attribute, in any letter case. The ID is only known
        /// after Save, so this order is required.
        /// </summary>
        private static void saveObject(DBSession dbs, Object obj, IDictionary<string, Object> values, XmlAttributeCollection Attribs)
        {
            foreach (KeyValuePair<string, Object> item in values)
            {
                obj.GetType().GetProperty(item.Key).SetValue(obj, item.Value, null);
            }

            IPersistable per = (IPersistable)obj;
            per.Save(dbs);

            foreach (XmlAttribute atr in Attribs)
            {
                if (atr.Name.ToLower() == "param")
                {
                    Param.SetParam(dbs, atr.Value, (((CPersistable)obj).ID).ToString());
                }
            }
        }
        /// <summary>
        /// Elements named after a type become saved objects. Other elements act as containers whose
        /// children are parsed with the same parent, and a text node yields its own value.
        /// </summary>
        private static Object parse(DBSession dbs, XmlNode node, Object parentObj = null)
        {
            Type typ = assembly.GetType(nameSpace + "." + node.Name);
            if (typ != null)
            {
                List<Object> retVal = new List<Object>();
                //Create Object
                Object objVal = typ.GetConstructor(Type.EmptyTypes).Invoke(null);
                retVal.Add(objVal);
                //Create values
                Dictionary<string, Object> values = new Dictionary<string, Object>();
                foreach (XmlNode sn in node.ChildNodes)
                {
                    Object oo = null;
                    // A child holding only text is a simple value. It is converted to the
                    // property's type: enums by name, bool as true when the numeric value is above
                    // zero ("2" gives true, "0" gives false), and everything else through
                    // Convert.ChangeType.
                    if (sn.ChildNodes.Count == 1 && !(sn.FirstChild.HasChildNodes))
                    {
                        PropertyInfo pi = typ.GetProperty(sn.Name);
                        if (pi.PropertyType.IsEnum) oo = Enum.Parse(pi.PropertyType, sn.FirstChild.Value);
                        else if (pi.PropertyType == typeof(bool)) oo = Convert.ToBoolean(CalrenorOther.Val(sn.FirstChild.Value) > 0);
                        else oo = Convert.ChangeType(sn.FirstChild.Value, pi.PropertyType);
                    }
                    // An empty child may carry an "object" attribute whose JSON names a class.
                    // That reference is resolved to an existing entity by getJsonObject.
                    if (sn.ChildNodes.Count == 0)
                    {
                        foreach (XmlAttribute att in sn.Attributes)
                        {
                            if (att.Name.ToLower() == "object")
                            {
                                Dictionary<string, Object> xx = JsonConvert.DeserializeObject<Dictionary<string, Object>>(att.Value);
                                if (xx.ContainsKey("class"))
                                {
                                    oo = getJsonObject(dbs, xx);
                                }
                            }
                        }
                    }
                    // Every child element gets an entry. A child that is neither a simple value
                    // nor a resolved reference is stored as null.
                    values.Add(sn.Name, oo);
                }

                //if Object is in Aggregative collection set Parent
                if (parentObj != null)
                {
                    PropertyInfo pi = typ.GetProperty("Parent");
                    if (pi != null)
                    {
                        pi.SetValue(objVal, parentObj, null);
                    }
                }

                //Save Object
                saveObject(dbs, objVal, values, node.Attributes);
                returnObjects.Add(objVal);
                //Parse Child Nodes 
                foreach (XmlNode sn in node.ChildNodes)
                {
                    // Only non-simple children are parsed as nested objects, with the just-saved
                    // object passed as their parent.
                    if (sn.ChildNodes.Count != 1 || sn.FirstChild.HasChildNodes)
                    {
                        Object[] objlist = (Object[])parse(dbs, sn, objVal);
                        if (objlist != null) retVal.AddRange(objlist);
                    }
                }

                return retVal.ToArray();
            }
            else
            {
                if (node.HasChildNodes)
                {
                    List<Object> objVals = new List<Object>();
                    foreach (XmlNode sn in node.ChildNodes)
                    {
                        objVals.Add(parse(dbs, sn, parentObj));
                    }
                    return objVals.ToArray();
                }
                else
                {
                    return node.Value;
                }
            }
        }
        /// <summary>
        /// Example: with culture "en", "Solvorio.Inv.en.xml" gives namespace and assembly
        /// "Solvorio.Inv". Without a culture suffix, "Solvorio.Inv.xml" gives the same result.
        /// </summary>
        public static Object[] ImportObjects(string fileName)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                XmlDocument doc = new XmlDocument();
                nameSpace = Path.GetFileNameWithoutExtension(fileName);
                var mcul = "." + AppConfig.Instance(false).Application.Culture;
                if (nameSpace.EndsWith(mcul)) nameSpace = nameSpace.Substring(0, nameSpace.Length - mcul.Length);
                assembly = Assembly.Load(nameSpace);
                doc.Load(fileName);

                // Reset for each import. Objects are added in save order, with parents before
                // their children.
                returnObjects = new List<Object>();
                foreach (XmlNode sn in doc.DocumentElement.ChildNodes)
                {
                    parse(dbs, sn);
                }

                // The commit happens only after every element parsed. Any failure skips it and is
                // rethrown with the file name, and the session is closed either way.
                dbs.Commit();
                return returnObjects.ToArray();
            }
            catch (Exception ex)
            {
                throw new Exception("xml file problem: " + fileName + " : " + ex.Message);
            }
            finally
            {
                dbs.Close();
            }
        }
        /// <summary>
        /// {"class":"CParam","key":k} reads the parameter k. Any other class is loaded by numeric
        /// id, and an id that is itself a JSON object is resolved first. An empty or null id gives
        /// null.
        /// </summary>
        private static Object getJsonObject(DBSession dbs, Dictionary<string, Object> xx)
        {
            Object oo = null;
            if (xx["class"].ToString() == "CParam")
            {
                oo = Param.GetParam(dbs, xx["key"].ToString(), true);
            }
            else
            {
                Object iid = null;
                if (xx["id"] is JObject)
                {
                    iid = getJsonObject(dbs, ((JObject)xx["id"]).ToObject<Dictionary<string, Object>>());
                }
                else
                {
                    iid = xx["id"];
                }
                Type cls = getClassType(xx["class"].ToString());
                if (iid != null && !CalrenorOther.Empty(iid.ToString()))
                {
                    oo = dbs.Get(cls, CalrenorOther.Val(iid.ToString()));
                }
            }
            return oo;
        }
        /// <summary>
        /// A dotted class name loads the assembly named by dropping the last segment:
        /// "Solvorio.Common.CSystem" loads "Solvorio.Common". A plain name is looked up in the
        /// import's own namespace. Both lookups throw when the type is missing.
        /// </summary>
        private static Type getClassType(string xClass)
        {
            Type type = null;
            if (xClass.Contains("."))
            {
                var fn = Path.GetFileNameWithoutExtension(xClass);
                type = Assembly.Load(fn).GetType(xClass, true);
            }
            else
            {
                type = assembly.GetType(nameSpace + "." + xClass, true);
            }
            return type;
        }
    }
}
