/*
 * Stores a lock date for each account as JSON in one default user parameter named AccountLockDate,
 * and pairs it with every leaf account for editing. GetList caches the built list in static fields
 * and rebuilds it only when the stored JSON text changes. Save writes back only the entries that
 * carry a date. Only ID and Date are serialized; the account-linked properties are ignored by JSON
 * and resolve through the tree.
 */
using Solvorio.Common;
using Solvorio.Tree;
using Newtonsoft.Json;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Kernel
{
    public class AccountLockDate
    {
        /// <summary>
        /// JSON text the cached list was built from; it is compared with the current parameter to
        /// decide whether the cache can be reused.
        /// </summary>
        private static String AccountLockDateJson;
        private static List<AccountLockDate> AccountLockDateList;
        public static List<AccountLockDate> GetList()
        {
            var dbs = new DBSession(true, true);
            try
            {
                return GetList(dbs.Session);
            }
            finally
            {
                dbs.Close();
            }
        }
        public static List<AccountLockDate> GetList(ISession s)
        {
            try
            {
                var param = UserParam.GetDefaultParam("AccountLockDate");
                // The cache is reused only when a non-empty parameter equals the text last loaded;
                // an empty parameter always forces a rebuild.
                if (!CalrenorOther.Empty(param) && !CalrenorOther.Empty(AccountLockDateJson) && param.Equals(AccountLockDateJson))
                {
                    return AccountLockDateList;
                }
                var items = CalrenorOther.Empty(param) ? null : JsonConvert.DeserializeObject<List<AccountLockDate>>(param);
                // Duplicate IDs in the stored JSON make ToDictionary throw, and the catch below
                // then turns that into a null result.
                var dic = items != null ? items.ToDictionary(a => a.ID, a => a.Date) : null;
                // Every leaf account gets an entry, ordered by trimmed code; an account with no
                // stored date gets a null Date.
                AccountLockDateList = CKernelMgr.AccountFactory.GetLeafList(s, "Order By ltrim(rtrim({0}.Code))", true).Select(a =>
                {
                    string d = null;
                    if (dic != null)
                        dic.TryGetValue(a.ID, out d);
                    return new AccountLockDate() { Account = a, Date = d };
                }).ToList();
                AccountLockDateJson = param;
                return AccountLockDateList;
            }
            catch { }
            return null;
        }
        public static void Save(List<AccountLockDate> items)
        {
            // Entries without a date are dropped, so clearing a date removes it from storage; when
            // nothing remains, null is stored.
            items = items.Where(a => !CalrenorOther.Empty(a.Date)).ToList();
            UserParam.SetDefaultParam("AccountLockDate", items == null || items.Count == 0 ? null: JsonConvert.SerializeObject(items));
        }

        public int ID { get; set; }
        public String Date { get; set; }
        private CAccount account;
        [JsonIgnore]
        public CAccount Account
        {
            get { return account; }
            set
            {
                account = value;
                // Setting Account keeps ID in step, so the serialized ID follows the linked
                // account; a null account gives ID 0.
                ID = value != null ? value.ID : 0;
            }
        }
        [JsonIgnore]
        public virtual String AccountName
        {
            get
            {
                if (Account == null)
                    return "";
                return Account.Name;
            }
        }
        [JsonIgnore]
        public virtual Int64 AccountCode
        {
            get
            {
                return Account?.Code ?? 0;
            }
            set
            {
                Account = CTree<CAccount>.GetByCode(value, false);
            }
        }
        [JsonIgnore]
        public virtual int AccountID
        {
            get
            {
                return Account?.ID ?? 0;
            }
            set
            {
                Account = CTree<CAccount>.Get(value);
            }
        }

    }
}
