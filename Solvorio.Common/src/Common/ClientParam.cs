/*
 * Reads and writes string settings stored as attributes of Application elements in app.config
 * under the application base directory. GetParam returns an empty string when the file or the
 * attribute is absent, and GetIntParam passes that string through Val32. SetParam loads the same
 * file, creates an Application element as the first child of configuration when none exists, sets
 * the attribute and saves the file.
 */
using NHibernate.Util;
using System;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Xml;

namespace Solvorio.Common
{
    public class ClientParam
    {
        public static string GetParam(string xKey)
        {
            string retval = "";
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.config");
            if (File.Exists(filePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                foreach (XmlNode node in doc.GetElementsByTagName("Application"))
                {
                    // When several Application elements carry the key, the loop keeps overwriting
                    // retval, so the last one wins.
                    if (node.Attributes[xKey] != null)
                        retval = node.Attributes[xKey].Value;
                }
            }
            return retval;
        }
        public static int GetIntParam(string xKey)
        {
            return GetParam(xKey).Val32();
        }
        public static void SetParam(string xKey, string xValue)
        {
            try
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.config");
                var doc = new XmlDocument();
                doc.Load(filePath);
                var root = doc.GetElementsByTagName("configuration").First() as XmlElement;
                ((doc.GetElementsByTagName("Application").FirstOrNull()
                    ?? root.InsertBefore(doc.CreateElement("Application"), root.FirstChild)) as XmlElement)
                        .SetAttribute(xKey, xValue);
                doc.Save(filePath);
            }
            catch (Exception e)
            {
                // Any load, lookup or save failure is rethrown as CException carrying only the
                // original message.
                throw new CException(e.Message);
            }
        }
    }
}
