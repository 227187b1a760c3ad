/*
 * Keeps key-to-value translations stored through NHibernate. A static dic, loaded lazily from
 * every Translate row, caches them, and keyDic maps translated values back to keys. GetString
 * accepts either a key or an already-translated value: GetStringKey resolves it to a key, and
 * GetString then returns the stored value or the key itself. SetString inserts, updates or deletes
 * the row in its own session and then clears dic, so the next read reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.Common
{
    /// <summary>
    /// GetOrNew for this class should be only implemented
    /// by its key since its Key-Value pair is not refreshed dynamically using this framework.
    /// </summary>
    [GetOrNew("Key", EGetOrNewMatchOptions.NewIfNotMatch)]
    public class Translate
    {
        public string Key { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Null means not loaded. It stays null while HBFactory is not connected, so every call
        /// retries the load.
        /// </summary>
        private static Dictionary<string, string> dic = null;
        /// <summary>
        /// Reverse Dictionary: maps a value back to its key.
        /// </summary>
        private static Dictionary<string, string> keyDic = new Dictionary<string, string>();

        private static void loadDic()
        {
            if (!HBFactory.Instance().Connected)
                return;
            // ToDictionary throws if two rows share a Key.
            dic = CPersistable.GetList<Translate>("", false).ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Returns false when the table cannot be loaded. str must not be null, because
        /// GetStringKey looks it up in keyDic first.
        /// </summary>
        public static bool HasString(String str)
        {
            if (dic == null)
                loadDic();

            string sKey = GetStringKey(str);
            return dic?.ContainsKey(sKey) ?? false;
        }

        /// <summary>
        /// Lookup order: the reverse cache, then a linear scan of dic values taking the first
        /// match, then ResourceMgr, and finally str itself. When dic cannot be loaded,
        /// ResourceMgr's answer is returned unchanged.
        /// </summary>
        public static String GetStringKey(string str)
        {
            if (keyDic.ContainsKey(str))
                return keyDic[str];
            if (dic == null)
            {
                loadDic();
                if (dic == null)
                    return ResourceMgr.Instance().GetStringKey(str);
            }
            foreach (var x in dic)
                if (x.Value == str)
                    return x.Key;
            return ResourceMgr.Instance().GetStringKey(str) ?? str;
        }

        /// <summary>
        /// Example: with a row Save mapped to X, both GetString("Save") and GetString("X") return
        /// X, the second because the scan maps X back to Save. An unknown Foo returns the key that
        /// GetStringKey produces. The result is null when the database is not connected.
        /// </summary>
        public static String GetString(String xKey)
        {
            if (xKey == null)
                return null;
            if (dic == null)
            {
                loadDic();
                if (dic == null)
                    return null;
            }
            
            string sKey = GetStringKey(xKey);
            if (!dic.ContainsKey(sKey))
                return sKey;
            else return dic[sKey];
        }

        public static void SetString(String xKey, String xValue)
        {
            string sKey = GetStringKey(xKey);
            if (string.IsNullOrEmpty(sKey))
                return;

            DBSession dbSession = new DBSession(false, true);
            // Key is the entity's identifier, so Get looks the row up by it.
            Translate trans = dbSession.Session.Get(typeof(Translate), sKey) as Translate;

            if (trans == null && xValue != null)
            {
                trans = new Translate();
                trans.Key = sKey;
                trans.Value = xValue;
                dbSession.Session.Save(trans);
            }
            else if (sKey == ResourceMgr.CorrectSourceString(xValue) || xValue == null)
            {
                if(trans != null)
                    dbSession.Session.Delete(trans);
                if(sKey != null)
                    dic?.Remove(sKey);
            }
            else 
            {
                // The previous translation keeps mapping back to the key, so older translated text
                // still resolves after an update.
                if(trans.Value != null)
                    keyDic[trans.Value] = sKey;
                trans.Value = xValue;
                dbSession.Session.Update(trans);
            }
            dbSession.Commit();

            string foundValue = xValue;
            if (xValue == null)
                foundValue = trans?.Value;
            if (foundValue != null)
            {
                if (dic != null)
                    dic[sKey] = xValue ?? trans.Value;
                // keyDic survives InvalidateCache, which clears only dic. When a row was deleted,
                // this maps the removed value back to its key.
                keyDic[xValue ?? trans.Value] = sKey;
            }
            InvalidateCache();
        }

        public static void InvalidateCache()
        {
            dic = null;
        }
    }
}
