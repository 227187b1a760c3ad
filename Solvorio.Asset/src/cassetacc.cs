/*
 * Links an asset group to an account and, optionally, a center, place and project, and supplies
 * the text that ILoggable logging reads. Each linked reference has read-only code and name
 * companions that fall back to 0 or an empty string when the reference is null, so callers never
 * need null checks. OnValidate enforces the required links. New numbers the record with
 * GetMaxOrder so fresh records sort after every existing one by RunOrder.
 */
#region using

using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Common;
using Solvorio.Resource;

#endregion

namespace Solvorio.Asset
{
    [GetOrNew("AssetGroupNode,Account,Center,Place,Project", "AssetGroupNode")]
    public class CAssetAcc : CPersistable, ILoggable
    {
        /// <summary>
        /// Sequence position for this record. New assigns it one past the current maximum.
        /// </summary>
        public int RunOrder { get; set; }
        public CAssetGroup AssetGroupNode { get; set; }
        /// <summary>
        /// The StorageIgnore companions below are computed from their reference on every read and
        /// have no setters, so they change only through the reference itself.
        /// </summary>
        [StorageIgnore]
        public long AssetGroupCode { get { return AssetGroupNode?.Code ?? 0; } }
        [StorageIgnore]
        public string AssetGroupName { get { return AssetGroupNode?.Name ?? ""; } }
        [StorageIgnore]
        public string AssetGroupCodeName { get { return AssetGroupNode?.CodeName ?? ""; } }

        public Solvorio.Kernel.CPlace Place { get; set; }
        [StorageIgnore]
        public long PlaceCode { get { return Place?.Code ?? 0; } }
        [StorageIgnore]
        public string PlaceName { get { return Place?.Name ?? ""; } }
        [StorageIgnore]
        public string PlaceCodeName { get { return Place?.CodeName ?? ""; } }

        public Solvorio.Kernel.CCenter Center { get; set; }
        [StorageIgnore]
        public long CenterCode { get { return Center?.Code ?? 0; } }
        [StorageIgnore]
        public string CenterName { get { return Center?.Name ?? ""; } }
        [StorageIgnore]
        public string CenterCodeName { get { return Center?.CodeName ?? ""; } }

        public Solvorio.Kernel.CProject Project { get; set; }
        [StorageIgnore]
        public long ProjectCode { get { return Project?.Code ?? 0; } }
        [StorageIgnore]
        public string ProjectName { get { return Project?.Name ?? ""; } }
        [StorageIgnore]
        public string ProjectCodeName { get { return Project?.CodeName ?? ""; } }

        public Solvorio.Kernel.CAccount Account { get; set; }
        [StorageIgnore]
        public long AccountCode { get { return Account?.Code ?? 0; } }
        [StorageIgnore]
        public string AccountName { get { return Account?.Name ?? ""; } }
        [StorageIgnore]
        public string AccountCodeName { get { return Account?.CodeName ?? ""; } }

        /// <summary>
        /// Built from AssetGroupName, so it still yields text when no group is set.
        /// </summary>
        public override string LogDescription
        {
            get { return "حساب مرتبط با " + AssetGroupName; }
        }

        public string LogDocDate
        {
            get { return null; }
        }

        public long LogDocNo
        {
            // The record's own ID serves as the log document number.
            get { return ID; }
        }

        public string LogDocTitle
        {
            get { return "حساب دارايي"; }
        }

        public string LogSystem
        {
            get { return "ASSET"; }
        }
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            // Each failed check is added through AddValidationException instead of being thrown,
            // so one pass can report both problems.
            if (AssetGroupNode == null)
                AddValidationException("گروه دارايي نامشخص است".Translate());
            // An account that is set but not a leaf is rejected the same way as a missing one, so
            // only leaf accounts pass.
            if (Account == null || Account?.IsLeaf == false)
                AddValidationException("حساب معين نامشخص است".Translate());
        }

        /// <summary>
        /// Will return last run order
        /// </summary>
        public static int GetMaxOrder()
        {
            // max() returns null when there are no rows, and GetValueOrDefault turns that into 0.
            return Get<int?, CAssetAcc>(new QueryParam
            {
                Select = "max({0}.RunOrder)",
            }).GetValueOrDefault();
        }
        /// <summary>
        /// Will return new CAssetAcc
        /// </summary>
        public static CAssetAcc New()
        {
            // Example: if the highest stored RunOrder is 4 the new record gets 5, and with no
            // records it gets 1. Nothing is saved here.
            return new CAssetAcc
            {
                RunOrder = GetMaxOrder() + 1,
            };
        }
    }
}
