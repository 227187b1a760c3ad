/*
 * Holds the settings objects that are serialized with Newtonsoft.Json: application, database,
 * plug-in assembly, command-set and menu settings. Plug-in, command-set and menu entries can
 * derive a manager class name from their assembly name. For plug-in entries that class is loaded
 * by reflection so that its static GetParams and Instance methods can be called. Command sets keep
 * a back-reference to their owning AppConfig, which supplies default menus or loads menus from the
 * manager class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

using NHibernate;
using NHibernate.Criterion;
using ExcelDataReader;
using Newtonsoft.Json;

using Microsoft.Office.Interop.Excel;
using Solvorio.Resource;
using Band = Stimulsoft.Report.Components.StiBand;
using CF = Solvorio.Resource.ResourceMgr;
using Microsoft.VisualBasic;

namespace Solvorio.Common
{
    #region custom config section serializtion

    public class ApplicationConfig
    {
        public string Server { get; set; }
        public string Share { get; set; }
        public string LC { get; set; }
        public string LCPort { get; set; }
        public string ShareName { get; set; }
        public string Updater { get; set; }
        public string Updated { get; set; }
        public string Logo { get; set; }

        private string _culture;
        /// <summary>
        /// The getter falls back to "fa-IR" while nothing is stored. The setter stores the
        /// lowercased value and pushes the resulting culture into ResourceMgr. A null value
        /// therefore gives ResourceMgr the "fa-IR" culture.
        /// </summary>
        public string Culture
        {
            get
            {
                if (!_culture.Empty()) return _culture;
                return "fa-IR";
            }
            set
            {
                _culture = value?.ToLower();
                ResourceMgr.Instance()
                           .SetCulture(
                                new CultureInfo(Culture)
                           );
            }
        }

        public bool CultureIsFa => Culture?.StartsWith("fa") ?? true;

        /// <summary>
        /// True only when the name starts with "en" and also contains "us". Because the setter
        /// lowercases, a stored "en-US" becomes "en-us" and matches.
        /// </summary>
        public bool CultureIsEn => Culture?.StartsWith("en") ?? false
                                 ? Culture?.Contains("us") ?? false
                                 : false;

        /// <summary>
        /// Both checks are plain substring tests on the culture name, for example "iq" for Ku and
        /// "sy" for Ar.
        /// </summary>
        public bool CultureIsKu => Culture?.Contains("iq") ?? false;
        public bool CultureIsAr => Culture?.Contains("sy") ?? false;


        #region temporary culture switching

        private CultureInfo cultureBeforTemp;
        /// <summary>
        /// Must be followed by ResetCultureToEnTemporary on the same thread. A second call before
        /// the reset overwrites the saved culture, and the first one is then lost.
        /// </summary>
        public void SetCultureToEnTemporary()
        {
            cultureBeforTemp = Thread.CurrentThread.CurrentCulture;
            if (cultureBeforTemp.Name.ToLower().Equals("en-us")) return;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }
        public void ResetCultureToEnTemporary()
        {
            Thread.CurrentThread.CurrentCulture = cultureBeforTemp;
        }
        #endregion

        /// <summary>
        /// Parsed with the current thread culture. The result is DateTime.MinValue when Updated is
        /// null or cannot be parsed.
        /// </summary>
        public DateTime UpdatedDate
        {
            get
            {
                DateTime result = DateTime.MinValue;
                if (Updated != null) DateTime.TryParse(Updated, out result);
                return result;
            }
        }

        public DateTime LastModified { get; set; }
    }

    public class DatabaseConfig
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string BackupPath { get; set; }
    }

    public class AssemblyConfig
    {
        public string Name { get; set; }

        private string _class;
        public string Class
        {
            get
            {
                // An explicit value wins. When Name is Empty(), the stored value is returned as it
                // is.
                if (!_class.Empty() || Name.Empty()) return _class;
                // Builds the manager type from the last dotted segment, e.g. Name "Solvorio.Sales"
                // gives "Solvorio.Sales.CSalesMgr".
                return Name + ".C" + Name.Substring(Name.LastIndexOf('.') + 1) + "Mgr";
            }
            set
            {
                _class = value;
            }
        }

        public ParamConfig[] Params { get; set; }

        /// <summary>
        /// Resolves the class through an assembly-qualified name and calls its static parameterless
        /// GetParams. The returned array, which is null if that method is missing, is handed to
        /// Param.RegisterParams. Classes ending in "Win" are skipped, and every exception is
        /// swallowed, so a bad entry registers nothing.
        /// </summary>
        internal void RegisterParams()
        {
            if (Class.EndsWith("Win")) return;
            try
            {
                // The assembly name is taken as the class name minus its last segment, e.g.
                // "Solvorio.Sales.CSalesMgr" loads from "Solvorio.Sales".
                string assemblyName = Class.Substring(0, Class.LastIndexOf('.'));
                var type = System.Type.GetType(Class + ", " + assemblyName);
                if(type != null)
                {
                    var meth = type.GetMethod("GetParams");
                    ParamConfig[] confParams = (ParamConfig[])meth?.Invoke( null, null);
                    Param.RegisterParams(confParams);
                }
                
            }
            catch { }
        }

        /// <summary>
        /// Uses the same resolution as RegisterParams and calls a static parameterless Instance
        /// method, discarding its result. Errors are swallowed.
        /// </summary>
        internal void CreateInstance()
        {
            if (Class.EndsWith("Win")) return;
            try
            {
                string assemblyName = Class.Substring(0, Class.LastIndexOf('.'));
                var type = System.Type.GetType(Class + ", " + assemblyName);
                if (type != null)
                {
                    type.GetMethod("Instance")?.Invoke(null, null);
                }

            }
            catch{ }
        }
    }

    public class CommandSetConfig
    {
        /// <summary>
        /// Kept out of JSON so the back-reference to the owning config is not serialized. It must
        /// be assigned by AppConfig before GetMenus relies on it.
        /// </summary>
        internal AppConfig appConfig;
        [JsonIgnore]
        public AppConfig AppConfig { get => appConfig; }
        internal CommandSetConfig defaultCs;

        public string Name { get; set; }
        public string Title { get; set; }
        public string Assembly { get; set; }

        private string _class;
        public string Class
        {
            get
            {
                //این خاصیت می‌تواند توسط کاربر برای برنامه‌ها تنظیم شده باشد
                if (!_class.Empty() || Assembly.Empty()) return _class;
                return Assembly + ".C" + Assembly.Substring(Assembly.LastIndexOf('.') + 1) + "Mgr";
            }
            set
            {
                _class = value;
            }
        }

        public string SubLC { get; set; }
        private string subSys;
        public string SubSys
        {
            get
            {
                // An empty or null SubSys falls back to SubLC.
                if (!string.IsNullOrEmpty(subSys)) return subSys;
                return SubLC;
            }
            set
            {
                subSys = value;
            }
        }

        public bool IsDefault { get; set; }

        public List<MenuConfig> Menus { get; set; }

        /// <summary>
        /// Menus are chosen in this order: a non-empty Menus list as stored, then the AppConfig
        /// defaults when IsDefault is set, and otherwise the menus returned by the manager class's
        /// GetMenus through AppConfig. The default list drops entries whose Method is
        /// "FileMenuItems" when the TaxBook system is present without Book. The method returns null
        /// when the final path has no AppConfig.
        /// </summary>
        public List<MenuConfig> GetMenus()
        {
            if (Menus != null && Menus.Count > 0)
            {   
                return Menus;
            }
            if (IsDefault)
            {
                var defaultMenus = AppConfig.GetDefaultMenus();
                if(AppConfig.HasSystem("TaxBook") && !AppConfig.HasSystem("Book"))
                {
                    defaultMenus = defaultMenus.Where(m => m.Method != "FileMenuItems").ToList();
                }
                return defaultMenus;
            }

            return appConfig?.GetMenus(Class, "GetMenus");
        }
    }

    public class MenuConfig
    {
        public string Parent { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string Assembly { get; set; }

        private string _class;
        public string Class
        {
            get
            {
                //این خاصیت می‌تواند توسط کاربر برای برنامه‌ها تنظیم شده باشد
                if (!_class.Empty() || Assembly.Empty()) return _class;
                return Assembly + ".C" + Assembly.Substring(Assembly.LastIndexOf('.') + 1) + "Mgr";
            }
            set
            {
                _class = value;
            }
        }

        public string SubLC { get; set; }
        private string subSys;
        public string SubSys
        {
            get
            {
                if (!string.IsNullOrEmpty(subSys)) return subSys;
                return SubLC;
            }
            set
            {
                subSys = value;
            }
        }

        /// <summary>
        /// Matched by name, for example "FileMenuItems", when CommandSetConfig.GetMenus filters the
        /// default menus.
        /// </summary>
        public string Method { get; set; }
        public bool IsSeparator { get; set; }
    }

    #endregion
}
