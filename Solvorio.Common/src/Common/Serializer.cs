using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Solvorio.Common
{
    ///<summary>Serialize and Deserialize objects in XML format</summary>
    public class Serializer
    {
        #region Methods

        ///<summary>Serialize an object in XML format
        ///</summary>
        ///<param name="xObj"> An object to serialize in XML format </param>
        public static string Serialize(object xObj)
        {
            // Any failure, including a null xObj (no type to build an XmlSerializer from), returns
            // null instead of throwing.
            try
            {
                XmlSerializer xs = new XmlSerializer(xObj?.GetType());
                MemoryStream ms = new MemoryStream();

                XmlTextWriter xws =
                  new XmlTextWriter(ms, Encoding.UTF8);
                xs.Serialize(xws, xObj);
                var b = ms.ToArray();

                xws.Close();
                ms.Close();

                return Encoding.UTF8.GetString(b);
            }
            catch (Exception)
            {
                return null;
            }
        }

        ///<summary>Deserialize an object in XML format to a specified Object type</summary>
        ///<param name="xType"> Type of object to deserialize to </param>
        ///<param name="xml"> Serialized Object in XML format </param>
        [DebuggerHidden]
        public static object Deserialize(Type xType, string xml)
        {
            // Null or empty input returns null before any serializer is built.
            if (string.IsNullOrEmpty(xml))
                return null;
            XmlSerializer xs = new XmlSerializer(xType);

            byte[] bs = Encoding.UTF8.GetBytes(xml);
            MemoryStream ms = new MemoryStream(bs);
            TextReader tr = new StreamReader(ms);
            object o = null;
            try
            {
                o = xs.Deserialize(tr);
            }
            catch
            {
                // Second attempt: rebuild the bytes with one byte per char, keeping only the low
                // byte of each, and parse again. A failure here reaches the caller.
                tr.Close();
                ms.Close();
                bs = new byte[xml.Length];
                for (int i = 0; i < xml.Length; i++)
                    bs[i] = (byte)xml[i];
                ms = new MemoryStream(bs);
                tr = new StreamReader(ms);
                o = xs.Deserialize(tr);
            }
            tr.Close();
            ms.Close();
            return o;
        }

        public static T Deserializer<T>(string xml)
        {
            return (T)Deserialize(typeof(T), xml);
        }

        /// <summary>
        /// Deep copy through XML. Only members XmlSerializer writes are copied, and a failed
        /// serialization gives null.
        /// </summary>
        public static T XmlClone<T>(T a)
        {
            return Deserializer<T>(Serialize(a));
        }

        /// <summary>
        /// Deep copy of the whole object graph. Every type in it must be serializable, or
        /// BinaryFormatter throws.
        /// </summary>
        public static T BinaryClone<T>(T a)
        {
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, a);
                // Rewind so Deserialize reads what was just written from the start.
                ms.Position = 0;
                return (T)bf.Deserialize(ms);
            }
        }

        #endregion Methods
    }
}
