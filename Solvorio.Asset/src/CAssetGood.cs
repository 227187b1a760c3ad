/*
 * Loads, creates, validates and deletes fixed-asset records, and walks each asset's history of
 * transfers, set-asides and repairs. The list queries join each asset to exactly one transfer, the
 * one whose ID equals the asset's TransID. SaveAsync keeps TransID pointing at the latest
 * transfer. The static factories assign the next asset number and empty child collections.
 * SetSaveStatus and OnValidate gate moves between Draft and Confirm. Draft is the only state in
 * which an asset can be edited or deleted. Flattened name, code and ID properties fall back to ""
 * or 0 when a reference is missing, so they can be bound directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Linq;
using static System.Convert;

namespace Solvorio.Asset
{
    public class CAssetGood : CAssetGoodBase, ILoggable, IAttachmentMaster
    {

        #region [ static : DB ]

        /// <summary>
        /// Searches assets together with their current transfer. transCnd is first formatted with
        /// the alias "atrans" and merged into cnd. Only then are the "atrans.X" and
        /// "{0}.AssetGroup" paths rewritten to the join aliases, so paths from both conditions get
        /// rewritten. For example, "{0}.AssetGroup.Code = 5" becomes "agroup.Code = 5". Results are
        /// sorted by asset number, then ID, and shaped into proxies by the alias transformer.
        /// </summary>
        public static async Task<IList<CAssetGoodProxy>> SearchAssetGoodsAsync(string cnd, string transCnd)
        {
            cnd = Condition.Merge(cnd, transCnd.Format("atrans"));
            cnd = cnd.Replace("{0}.AssetGroup", "agroup");
            cnd = cnd.Replace("atrans.Organization", "o").Replace("atrans.Responsible", "r").Replace("atrans.Gainer", "g").Replace("atrans.Location", "l").Replace("atrans.Place", "p").Replace("atrans.Center", "c");
            // TransID ties each asset to one transfer row; without this clause every transfer of
            // an asset would produce its own result row.
            cnd = Condition.Merge(cnd, "atrans.AssetGood = {0} And {0}.TransID = atrans.ID");
            return await GetListAsync<CAssetGoodProxy, CAssetGood>(new QueryParam
            {
                Select = @"
                        {0}.ID as ID, {0}.AssetNo as AssetNo, {0}.GainDate as GainDate, {0}.ExpirationDate as ExpirationDate, 
                        {0}.PlakNo as PlakNo, {0}.Name as Name, {0}.AssetStatus as AssetStatus, {0}.SaveStatus as SaveStatus,
                        {0}.TotalValue as TotalValue, {0}.Comments As Comments,
                        agroup.Code as AssetGroupCode, agroup.Name as AssetGroupName,  
                        p.Code as PlaceCode, p.Name as PlaceName, c.Code as CenterCode, c.Name as CenterName,
                        project.Code as ProjectCode, project.Name as ProjectName, 
                        l.Code as LocationCode, l.Name as LocationName, r.Code as ResponsibleCode, r.Name as ResponsibleName",

                Join = @"left join {0}.AssetGroup agroup,  
                        CAssetTrans atrans 
                        left join atrans.Organization o 
                        left join atrans.Responsible r 
                        left join atrans.Gainer g 
                        left join atrans.Location l 
                        left join atrans.Place p 
                        left join atrans.Project project
                        left join atrans.Center c",
                Condition = cnd + " order by {0}.AssetNo, {0}.ID",
                ResultTransformer = new AliasToCAssetGoodProxyResultTransformer()
            });
        }

        /// <summary>
        /// Same join shape as the search, but cnd is formatted with "agood" up front. That makes
        /// its group path literally "agood.AssetGroup" for the replacement below. transCnd is
        /// optional here and only merged when given. BookValue is computed in the query as
        /// TotalValue minus TotalDepreciation. The depreciation method is turned into a label:
        /// value 1, value 2, or a third label for anything else.
        /// </summary>
        public static IList<ViewModel> GetList(DBSession dbs, string cnd, string transCnd = null)
        {
            cnd = string.Format(cnd, "agood");
            if (transCnd != null)
                cnd = Condition.Merge(cnd, string.Format(transCnd, "atrans"));
            cnd = Condition.Merge(cnd, "atrans.AssetGood.ID = agood.ID And agood.TransID=atrans.ID");
            cnd = cnd.Replace("agood.AssetGroup", "agroup");
            cnd = cnd.Replace("atrans.Organization", "o").Replace("atrans.Responsible", "r").Replace("atrans.Gainer", "g").Replace("atrans.Location", "l").Replace("atrans.Place", "p").Replace("atrans.Center", "c");
            var xParam = new QueryParam
            {
                From = @"CAssetGood agood left join agood.AssetGroup agroup, 
                    CAssetTrans atrans 
                    left join atrans.Organization o 
                    left join atrans.Responsible r 
                    left join atrans.Gainer g 
                    left join atrans.Location l 
                    left join atrans.Place p 
                    left join atrans.Center c",
                Select = @"agood.ID As ID,
                    agood.Name As Name,
                    agood.AssetNo As AssetNo,
                    agood.PlakNo As PlakNo,
                    agroup.Name As AssetGroupName,
                    case agroup.DepreciationMethod when 1 then 'مستقيم' when 2 then 'نزولي' else 'ندارد' end As DepreciationMethodText,
                    agroup.DepreciationValue As DepreciationValue,
                    agood.GainDate As GainDate,
                    agood.UsageDate As UsageDate,
                    agood.AssetValue As AssetValue,
                    agood.CumulativeDepreciation As CumulativeDepreciation,
                    agood.TotalValue As TotalValue,
                    agood.TotalDepreciation As TotalDepreciation,
                    agood.MonthDepreciation As MonthDepreciation,
                    (agood.TotalValue - agood.TotalDepreciation) As BookValue,
                    agood.Anbrsdno As Anbrsdno,
                    agood.Anbhvlno As Anbhvlno,
                    agood.SaveStatus As SaveStatus,
                    o.Name As OrganizationName,
                    r.Name As ResponsibleName,
                    l.Name As LocationName,
                    p.Name As PlaceName,
                    c.Name As CenterName,
                    g.Name As GainerName",
                Condition = cnd
            };
            return GetList<ViewModel>(dbs, xParam);
        }

        public static ViewModel Get(DBSession dbs, int id)
        {
            // The ID is appended as an integer, so it always forms a plain numeric comparison.
            string xCnd = "agood.ID=" + id;
            xCnd = Condition.Merge(xCnd, "atrans.AssetGood.ID = agood.ID And agood.TransID=atrans.ID");
            // Projects one asset with its current transfer. Underscore-named aliases such as
            // Organization_ID are returned next to the flat ones, and only the first ten property
            // values, Value0 to Value9, are selected.
            var xParam = new QueryParam
            {
                From = @"CAssetGood agood left join agood.AssetGroup agroup, 
                    CAssetTrans atrans left join atrans.Organization o 
                    left join atrans.Responsible r 
                    left join atrans.Gainer g 
                    left join atrans.Location l 
                    left join atrans.Place p 
                    left join atrans.Center c",
                Select = @"agood.ID As ID,
                    agood.Name As Name,
                    agood.Comments As Comments,
                    agood.AssetNo As AssetNo,
                    agood.PlakNo As PlakNo,
                    agood.GainDate As GainDate,
                    agood.UsageDate As UsageDate,
                    agood.ArrivalDate As ArrivalDate,
                    agood.AssetStatus As AssetStatus,
                    agood.AssetValue As AssetValue,
                    agood.CumulativeDepreciation As CumulativeDepreciation,
                    agood.TotalValue As TotalValue,
                    agood.TotalDepreciation As TotalDepreciation,
                    agood.MonthDepreciation As MonthDepreciation,
                    agood.OwnershipType As OwnershipType,
                    agood.CurrentStatus As CurrentStatus,
                    agood.Anbrsdno As Anbrsdno,
                    agood.Anbhvlno As Anbhvlno,
                    agood.SaveStatus As SaveStatus,
                    agood.Value0 As Value0,agood.Value1 As Value1,agood.Value2 As Value2,agood.Value3 As Value3,agood.Value4 As Value4,agood.Value5 As Value5,agood.Value6 As Value6,agood.Value7 As Value7,agood.Value8 As Value8,agood.Value9 As Value9,
                    agroup.ID As AssetGroup_ID,
                    agroup.Code As AssetGroup_Code,
                    agroup.Name As AssetGroup_Name,
                    o.ID As Organization_ID,
                    o.Code As Organization_Code,
                    o.Name As Organization_Name,
                    r.ID As Responsible_ID,
                    r.Code As Responsible_Code,
                    r.Name As Responsible_Name,
                    l.ID As Location_ID,
                    l.Code As Location_Code,
                    l.Name As Location_Name,
                    p.ID As Place_ID,
                    p.Code As Place_Code,
                    p.Name As Place_Name,
                    c.ID As Center_ID,
                    c.Code As Center_Code,
                    c.Name As Center_Name",
                Condition = xCnd
            };
            return Get<ViewModel>(dbs, xParam);
        }

        /// <summary>
        /// AssetNo and GainDate ranges are built by Condition.Make, and xExtraCnd is formatted with
        /// the alias "g" used in the FROM clause. The WHERE keyword is added only when some
        /// condition is left, so with no filters every asset is returned.
        /// </summary>
        public static IList<CAssetGood> GetList(DBSession xDbs, int xFromNo, int xToNo, string xFromGainDate, string xToGainDate, string xExtraCnd = null)
        {
            string xCnd = Condition.Make("AssetNo", xFromNo.ToString(), xToNo.ToString());
            xCnd = Condition.Merge(xCnd, Condition.Make("GainDate", xFromGainDate, xToGainDate));
            if (!xExtraCnd.Empty())
                xCnd = Condition.Merge(xCnd, string.Format(xExtraCnd, "g"));
            if (!xCnd.Empty()) xCnd = " Where " + xCnd;
            return xDbs.GetList<CAssetGood>("From CAssetGood g " + xCnd);
        }

        /// <summary>
        /// Opens and closes a session of its own just to read the current maximum asset number.
        /// </summary>
        public static CAssetGood New()
        {
            var dbs = new DBSession();
            var o = New(dbs);
            dbs.Close();
            return o;
        }

        /// <summary>
        /// Gives the next asset number as the current maximum plus one. If the maximum comes back
        /// null, Convert.ToInt32 gives 0, so the first asset gets number 1. The new asset starts
        /// Active and Draft, with empty child sets, so callers can add to them without null checks.
        /// WastedValue starts at 1, which already passes the non-zero check in OnValidate.
        /// </summary>
        public static CAssetGood New(DBSession dbs)
        {
            var o = new CAssetGood();
            o.AssetNo = Convert.ToInt32(dbs.GetFirstResult("Select Max(a.AssetNo) From CAssetGood a")) + 1;
            o.AssetStatus = EAssetGoodAssetStatus.Active;
            o.SaveStatus = EAssetGoodSaveStatus.Draft;
            o.Attachments = new BindingSet<CAssetAttachment>();
            o.ReEvaluations = new BindingSet<CAssetReEvaluation>();
            o.Trans = new BindingSet<CAssetTrans>();
            o.Asides = new BindingSet<CAssetAside>();
            o.Reviews = new BindingSet<CAssetReview>();
            o.WastedValue = 1;
            return o;
        }

        /// <summary>
        /// Builds a fresh numbered draft and copies descriptive and valuation fields from a
        /// template asset. Status is forced back to Active. Transfers, attachments and other
        /// children are not copied. A null template yields a plain new asset.
        /// </summary>
        public static CAssetGood New(CAssetGood xInitialAssetGood)
        {
            CAssetGood xAssetGood = CAssetGood.New();
            if (xInitialAssetGood != null)
            {
                xAssetGood.AssetGroup = xInitialAssetGood.AssetGroup;
                xAssetGood.AssetStatus = EAssetGoodAssetStatus.Active;
                xAssetGood.AssetValue = xInitialAssetGood.AssetValue;
                xAssetGood.ExpirationDate = xInitialAssetGood.ExpirationDate;
                xAssetGood.Name = xInitialAssetGood.Name;
                xAssetGood.GainDate = xInitialAssetGood.GainDate;
                xAssetGood.CumulativeDepreciation = xInitialAssetGood.CumulativeDepreciation;
                xAssetGood.UsageDate = xInitialAssetGood.UsageDate;
                xAssetGood.WastedValue = xInitialAssetGood.WastedValue;
            }
            return xAssetGood;
        }

        /// <summary>
        /// Returns the first asset with that number. When nothing matches, the cast of a null
        /// result gives null.
        /// </summary>
        public static CAssetGood GetByAssetNo(int xAssetNo)
        {
            string xCnd = "ag.AssetNo=" + xAssetNo;
            DBSession dbs = new DBSession();
            var o = (CAssetGood)dbs.GetFirstResult("From CAssetGood ag Where " + xCnd);
            dbs.Close();
            return o;
        }


        /// <summary>
        /// Runs after an asset is loaded. Attachments.Count is read only to touch that collection
        /// while the session is still open. The child lists are put in date order, and group
        /// properties in ValueIndex order, so that screens and GetTraceByDate-style lookups see
        /// them sorted.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            _ = Attachments?.Count;
            AssetGroup?.Properties?.ApplySort(nameof(CAssetProperty.ValueIndex), ListSortDirection.Ascending);
            Reviews?.ApplySort(nameof(CAssetReview.Date), ListSortDirection.Ascending, false);
            Trans?.ApplySort(nameof(CAssetTrans.Date), ListSortDirection.Ascending, false);
            Asides?.ApplySort(nameof(CAssetAside.Date), ListSortDirection.Ascending, false);
            Repairs?.ApplySort(nameof(CAssetRepair.Date), ListSortDirection.Ascending, false);
            ReEvaluations?.ApplySort(nameof(CAssetReEvaluation.Date), ListSortDirection.Ascending, false);
        }


        #endregion

        #region [ propertyies : proxy ]

        /// <summary>
        /// Backing store for the numbered property values. Only the indexes that have been assigned
        /// are present.
        /// </summary>
        Dictionary<int, string> values = new Dictionary<int, string>();

        /// <summary>
        /// مقادير
        /// </summary>
        public Dictionary<int, string> Values { get => values; }

        /// <summary>
        /// مقدار ويژگي با اين اندکس
        /// </summary>
        public string Value(int valueIndex) => values.TryGetValue(valueIndex, out string value) ? value : "";

        /// <summary>
        /// Value0 to Value29 map fixed property names onto dictionary indexes 0 to 29. A getter on
        /// an unset index returns "", while a setter given null stores null, and Value then returns
        /// that null.
        /// </summary>
        public string Value0 { get => Value(0); set => values[0] = value; }
        public string Value1 { get => Value(1); set => values[1] = value; }
        public string Value2 { get => Value(2); set => values[2] = value; }
        public string Value3 { get => Value(3); set => values[3] = value; }
        public string Value4 { get => Value(4); set => values[4] = value; }
        public string Value5 { get => Value(5); set => values[5] = value; }
        public string Value6 { get => Value(6); set => values[6] = value; }
        public string Value7 { get => Value(7); set => values[7] = value; }
        public string Value8 { get => Value(8); set => values[8] = value; }
        public string Value9 { get => Value(9); set => values[9] = value; }
        public string Value10 { get => Value(10); set => values[10] = value; }
        public string Value11 { get => Value(11); set => values[11] = value; }
        public string Value12 { get => Value(12); set => values[12] = value; }
        public string Value13 { get => Value(13); set => values[13] = value; }
        public string Value14 { get => Value(14); set => values[14] = value; }
        public string Value15 { get => Value(15); set => values[15] = value; }
        public string Value16 { get => Value(16); set => values[16] = value; }
        public string Value17 { get => Value(17); set => values[17] = value; }
        public string Value18 { get => Value(18); set => values[18] = value; }
        public string Value19 { get => Value(19); set => values[19] = value; }
        public string Value20 { get => Value(20); set => values[20] = value; }
        public string Value21 { get => Value(21); set => values[21] = value; }
        public string Value22 { get => Value(22); set => values[22] = value; }
        public string Value23 { get => Value(23); set => values[23] = value; }
        public string Value24 { get => Value(24); set => values[24] = value; }
        public string Value25 { get => Value(25); set => values[25] = value; }
        public string Value26 { get => Value(26); set => values[26] = value; }
        public string Value27 { get => Value(27); set => values[27] = value; }
        public string Value28 { get => Value(28); set => values[28] = value; }
        public string Value29 { get => Value(29); set => values[29] = value; }

        #endregion

        #region [ properties ]

        /// <summary>
        /// اطلاعات مربوط به فروش داريي، که اگر داراي آن باشد به عنوان فروش داده مي شود و در اين قسمت ساخته مي شود
        /// </summary>
        public CAssetSale Sale { get; set; }

        /// <summary>
        /// اطلاعات مربوط به اسقاط/واگذاري داراي که اگر داراي آن باشد به عنوان اسقاط داده مي شود و در اين قسمت ساخته مي شود
        /// </summary>
        public CAssetWaste Waste { get; set; }

        /// <summary>
        /// پيوست ها
        /// </summary>
        public ISet<CAssetAttachment> Attachments { get; set; }
        /// <summary>
        /// ارزيابي هاي مجدد
        /// </summary>
        public ISet<CAssetReEvaluation> ReEvaluations { get; set; }
        /// <summary>
        /// بازبيني ها
        /// </summary>
        public ISet<CAssetReview> Reviews { get; set; }
        /// <summary>
        /// نقل و تحويل ها
        /// </summary>
        public ISet<CAssetTrans> Trans { get; set; }
        /// <summary>
        /// خوابانيدن ها
        /// </summary>
        public ISet<CAssetAside> Asides { get; set; }
        /// <summary>
        /// تعميرات اساسي
        /// </summary>
        public ISet<CAssetRepair> Repairs { get; set; }

        #endregion

        #region [ new events ]

        public CAssetAttachment NewAttachment()
        {
            return new CAssetAttachment()
            {
                AssetGood = this
            };
        }

        public CAssetReEvaluation NewReEvaluation()
        {
            return new CAssetReEvaluation()
            {
                AssetGood = this
            };
        }

        public CAssetReview NewReview()
        {
            return new CAssetReview()
            {
                AssetGood = this
            };
        }

        public CAssetTrans NewTrans()
        {
            return new CAssetTrans()
            {
                AssetGood = this
            };
        }

        public CAssetSale NewSale()
        {
            return new CAssetSale()
            {
                AssetGood = this
            };
        }

        public CAssetAside NewAside()
        {
            return new CAssetAside()
            {
                AssetGood = this
            };
        }

        public CAssetRepair NewRepair()
        {
            return new CAssetRepair()
            {
                AssetGood = this
            };
        }

        public CAssetWaste NewWaste()
        {
            return new CAssetWaste()
            {
                AssetGood = this
            };
        }

        #endregion

        #region [ New-Save-Confirm-Actions ]

        /// <summary>
        /// Editing is allowed only while the asset is a draft. The setter ignores assignments so
        /// the rule cannot be overridden.
        /// </summary>
        public override bool CanEdit
        {
            get { return SaveStatus == EAssetGoodSaveStatus.Draft; }
            set { }
        }

        public override async Task SaveAsync(ISession s, object xParam = null)
        {
            // If Trans is null or empty, TransID becomes 0, and then the TransID join in the list
            // queries matches no transfer for this asset.
            await base.SaveAsync(s, xParam);
            // The asset lists join the current transfer through TransID; the transfers have their IDs once saved.
            TransID = GetLastTrans()?.ID ?? 0;
        }

        /// <summary>
        /// Checks the fixed confirm permission through the access manager, which SetSaveStatus and
        /// OnValidate both use.
        /// </summary>
        public bool UserAllowConfirm()
        {
            return AccessMgr.Instance().IsPermitted("OPR_ASSET_CONFIRM");
        }

        /// <summary>
        /// Convenience overload that runs the status change inside a session provided by the
        /// helper.
        /// </summary>
        public void SetSaveStatus(EAssetGoodSaveStatus xStatus)
        {
            CalrenorOther.DoWithDBSession(dbs => SetSaveStatus(xStatus, dbs));
        }

        /// <summary>
        /// All checks run before any field changes, so a rejected change leaves the asset as it
        /// was. Moving back to Draft is refused if attachments exist, if depreciation history
        /// exists, or if the asset is not Active. Moving to Confirm requires the confirm
        /// permission.
        /// </summary>
        public void SetSaveStatus(EAssetGoodSaveStatus xStatus, DBSession dbs)
        {
            if (xStatus == EAssetGoodSaveStatus.Draft && Attachments.Count > 0)
                throw new Exception("دارايي تعديل دارد و قابل تغيير به وضعيت پيش نويس نيست");
            if (xStatus == EAssetGoodSaveStatus.Draft && hasDprcCalc(dbs))
                throw new Exception("دارايي داراي محاسبات استهلاك است و قابل تغيير به وضعيت پيش نويس نيست");
            if (xStatus == EAssetGoodSaveStatus.Draft && AssetStatus != EAssetGoodAssetStatus.Active)
                throw new Exception("دارايي فعال نبوده و قابل تغيير به وضعيت پيش نويس نيست");
            if (xStatus == EAssetGoodSaveStatus.Confirm && !UserAllowConfirm())
                throw new Exception("شما اجازه تائيد كردن اين رويداد را نداريد");

            // On confirmation the running totals restart from the entered cost and the opening
            // accumulated depreciation.
            if (xStatus == EAssetGoodSaveStatus.Confirm)
            {
                TotalValue = AssetValue;
                TotalDepreciation = CumulativeDepreciation;
            }

            SaveStatus = xStatus;
            Save(dbs);

            // History rows are deleted only after the draft status has been saved on the same
            // session. Keeping the two together on one session ties them to that session's
            // outcome.
            if (xStatus == EAssetGoodSaveStatus.Draft)
                dbs.Session.Delete("from CAssetGoodHistory h where h.AssetGood.ID = " + ID);
        }

        /// <summary>
        /// True when at least one history row for this asset has a monthly depreciation above zero.
        /// Rows with zero depreciation do not block a return to Draft.
        /// </summary>
        private bool hasDprcCalc(DBSession xDbs)
        {
            var xHql = "select h.ID from CAssetGoodHistory h where h.AssetGood.ID = " + ID;
            xHql += " and h.MonthDepreciation > 0";
            var xRes = xDbs.GetFirstResult(xHql);
            return xRes != null && (int)xRes > 0;
        }

        #endregion

        /// <summary>
        /// A transfer without a date sorts as "", ahead of every dated one. Ties on date fall back
        /// to ID, so the transfer added later wins among same-day entries.
        /// </summary>
        public CAssetTrans GetLastTrans() => Trans?.OrderBy(x => x.Date ?? "").ThenBy(x => x.ID).LastOrDefault();

        public CAssetTrans GetFirstTrans() => Trans?.OrderBy(x => x.Date ?? "").ThenBy(x => x.ID).FirstOrDefault();

        /// <summary>
        /// Picks the last entry dated on or before xDate, comparing dates as strings. For example,
        /// with entries dated 01/05, 02/01 and 03/10, xDate 02/15 returns the 02/01 entry. If none
        /// is that early and xGainDate is a valid date, it returns the first entry dated on or
        /// after the gain date instead. Otherwise it returns null.
        /// </summary>
        public T GetTraceByDate<T>(IEnumerable<T> xList, string xDate, string xGainDate = null) where T : CAssetTrace
        {
            var xListOrdered = xList.OrderBy(x => x.Date).ToList();
            var o = xListOrdered.LastOrDefault(x => x.Date?.CompareTo(xDate) <= 0);
            if (o == null)
                if (xGainDate.ValidDate())
                    o = xListOrdered.FirstOrDefault(x => x.Date?.CompareTo(xGainDate) >= 0);
            return o;
        }

        /// <summary>
        /// Finds the ID of the asset with the next lower asset number. A saved asset's number is
        /// read back from the database rather than taken from the in-memory field. A new one uses
        /// its assigned number. If the query yields null, Convert.ToInt32 makes the result 0.
        /// </summary>
        public int GetPrevDocID()
        {
            DBSession dbs = new DBSession(true);
            int xAssetNo = IsNew ? AssetNo : ToInt32(dbs.GetFirstResult("Select gd.AssetNo From CAssetGood gd Where gd.ID=" + ID));
            string xCnd = "OBJECT_ALIAS.AssetNo<" + xAssetNo;
            int res = ToInt32(dbs.GetFirstResult("Select OBJECT_ALIAS.ID From CAssetGood OBJECT_ALIAS Where " + xCnd + " Order By OBJECT_ALIAS.AssetNo DESC"));
            dbs.Close();
            return res;
        }

        /// <summary>
        /// Mirror of GetPrevDocID: takes the lowest asset number above this asset's number, sorted
        /// ascending.
        /// </summary>
        public int GetNextDocID()
        {
            DBSession dbs = new DBSession(true);
            int xAssetNo = IsNew ? AssetNo : ToInt32(dbs.GetFirstResult("Select gd.AssetNo From CAssetGood gd Where gd.ID=" + ID));
            string xCnd = "OBJECT_ALIAS.AssetNo>" + xAssetNo;
            int res = ToInt32(dbs.GetFirstResult("Select OBJECT_ALIAS.ID From CAssetGood OBJECT_ALIAS Where " + xCnd + " Order By OBJECT_ALIAS.AssetNo"));
            dbs.Close();
            return res;
        }

        /// <summary>
        /// Looks through the asset group's properties for one with a fixed name and returns this
        /// asset's value at that property's ValueIndex. It returns null when no property matches,
        /// and "" when one matches but no value was set. AssetGroup must be set before calling.
        /// </summary>
        public string GetComisunNo(DBSession dbs)
        {
            foreach (var xProperty in AssetGroup.GetProperties(dbs))
            {
                if (xProperty.Name == "ش كميسيون م2")
                    return Value(xProperty.ValueIndex);
            }
            return null;
        }

        #region [ validation ]

        /// <summary>
        /// xMustConfirm is true only when SaveStatus was changed to Confirm in this save. The
        /// idle-group check runs in that case, and also when an unchanged draft is saved.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            bool xMustConfirm = IsDirty("SaveStatus") && SaveStatus == EAssetGoodSaveStatus.Confirm;
            bool xMustCheckAssetGrpNotIdle = xMustConfirm || !IsDirty("SaveStatus") && SaveStatus == EAssetGoodSaveStatus.Draft;

            // For the Direct method, a missing ExpirationDate is filled in from UsageDate before
            // the required-field checks. The later ExpirationDate check therefore fails only if
            // that update left it empty.
            if (!UsageDate.Empty())
            {
                if (AssetGroup?.DepreciationMethod == EDepreciationMethod.Direct && ExpirationDate.Empty())
                    UpdateExpirationDate(false);
            }

            var xLastTrans = GetLastTrans();

            // A group is mandatory only once the status is past Draft.
            if (SaveStatus > EAssetGoodSaveStatus.Draft)
                if (AssetGroup == null)
                    AddValidationException("گروه دارايي وارد نشده است".Translate());
            if (xMustCheckAssetGrpNotIdle)
                if (AssetGroup?.IsIdle == true)
                    AddValidationException("گروه دارايي غير فعال است".Translate());

            // Checks that asset number, name and plate number are not already used by another
            // asset.
            AddValidationException(ValidateExistByField(s, this, "شماره دارايي".Translate(), "AssetNo", true));
            AddValidationException(ValidateExistByField(s, this, "عنوان دارايي".Translate(), "Name"));
            AddValidationException(ValidateExistByField(s, this, "شماره پلاك".Translate(), "PlakNo", true, false));

            if (WastedValue == 0)
                AddValidationException("ارزش اسقاط وارد نشده است".Translate());
            if (GainDate.Empty())
                AddValidationException("تاريخ تحصيل وارد نشده است".Translate());
            if (UsageDate.Empty())
                AddValidationException("تاريخ استفاده وارد نشده است".Translate());
            if (AssetGroup?.DepreciationMethod == EDepreciationMethod.Direct && ExpirationDate.Empty())
                AddValidationException("تاريخ انقضاء وارد نشده است".Translate());
            if (AssetValue == 0)
                AddValidationException("بهاي دارايي وارد نشده است".Translate());
            // The book value may not drop below the scrap value. The check is skipped while either
            // of them is zero.
            if (BookValue != 0 && WastedValue != 0 && BookValue < WastedValue)
                AddValidationException("ارزش دفتري نبايد از ارزش اسقاط كمتر باشد".Translate());

            // These checks read the latest transfer from GetLastTrans. Place and center are
            // checked only when the kernel settings turn those dimensions on.
            AddValidationException(ValidateNullOrIdle(xLastTrans?.Responsible, "تحويل گيرنده".Translate()));
            AddValidationException(ValidateNullOrIdle(xLastTrans?.Gainer, "استفاده كننده".Translate(), false));
            AddValidationException(ValidateNullOrIdle(xLastTrans?.Location, "محل استقرار".Translate(), false));
            if (CKernelMgr.Instance().UsePlace)
                AddValidationException(ValidateNullOrIdle(xLastTrans?.Place, "محل".Translate()));
            if (CKernelMgr.Instance().UseCenter)
                AddValidationException(ValidateNullOrIdle(xLastTrans?.Center, "مركزهزينه".Translate()));

            if (xMustConfirm && !UserAllowConfirm())
                AddValidationException("تاييد كردن دارايي در حقوق دسترسي شما تعريف نشده است".Translate());
        }

        #endregion

        #region [ delete ]

        /// <summary>
        /// Only draft assets can be deleted. Anything else throws before the base delete runs.
        /// </summary>
        public override int Delete(DBSession xdbs)
        {
            if (SaveStatus != EAssetGoodSaveStatus.Draft)
                throw new Exception("دارايي در وضعيت پيش نويس نيست و قابل حذف نمي باشد");
            return base.Delete(xdbs);
        }

        /// <summary>
        /// History rows and transfers that point at this asset are deleted in bulk before the asset
        /// row itself.
        /// </summary>
        public override LifecycleVeto OnDelete(ISession s)
        {
            s.Delete("from CAssetGoodHistory h where h.AssetGood.ID = " + ID);
            s.Delete("from CAssetTrans t where t.AssetGood.ID = " + ID);
            return base.OnDelete(s);
        }

        /// <summary>
        /// Runs the delete on a new session and commits it.
        /// </summary>
        public override int Delete()
        {
            DBSession dbs = new DBSession();
            int xRes = Delete(dbs);
            dbs.Commit();
            return xRes;
        }

        #endregion

        #region [ ILoggable ]

        public virtual string LogSystem { get => "ASSET"; }
        public virtual string LogDocTitle { get => "دارايي ثابت".Translate(); }
        public string LogDocDate { get => null; }
        /// <summary>
        /// The asset number serves as the document number in log entries. LogDocDate is always
        /// null.
        /// </summary>
        public virtual long LogDocNo { get => AssetNo; }
        public override string LogDescription { get => "دارايي {0}".Translate(CodeName); }


        #endregion
        #region [ IAttachmentMaster ]

        public int AttachmentCount { get; set; }

        public string DocDescription { get => LogDescription; }

        /// <summary>
        /// Attachments can be changed only on saved assets that are not system objects.
        /// </summary>
        public bool ModifiableAttachments { get => !IsSystemObj && !IsNew; }


        public void UpdateStatus()
        {

        }

        #endregion

        #region [ gets ]

        /// <summary>
        /// All assets, sorted by asset number.
        /// </summary>
        public static IList<CAssetGood> GetList(DBSession xDbs) =>
            GetList<CAssetGood>(xDbs, "order by {0}.AssetNo");

        /// <summary>
        /// محل آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CPlace LastPlace
        {
            // Each of these Last* getters runs a query on every access through GetPropByDate with
            // no date. None of them is cached.
            get => GetPlace();
        }

        /// <summary>
        /// مرکز هزينه آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CCenter LastCenter
        {
            get => GetCenter();
        }

        /// <summary>
        /// پروژه آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CProject LastProject
        {
            get => GetProject();
        }

        /// <summary>
        /// مسئول آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CSubSb LastResponsible
        {
            get => GetResponsible();
        }

        /// <summary>
        /// تحويل گيرنده حساب تفضيلي آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CSubSb LastGainer
        {
            get => GetGainer();
        }

        /// <summary>
        /// محل استقرار آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public CAssetLocation LastLocation
        {
            get => GetLocation();
        }

        /// <summary>
        /// سازمان آخرين جابجايي آنرا باز مي گرداند
        /// </summary>
        public COrganization LastOrganization
        {
            get => GetOrganization();
        }

        /// <summary>
        /// Reads one field of this asset's latest transfer dated on or before xDate. Rows are
        /// sorted by date descending, then ID descending, and the first row is taken. When no field
        /// name is given, the select is "{0}." plus the type name without its first letter, so
        /// CPlace selects "{0}.Place" and CCenter selects "{0}.Center".
        /// </summary>
        T GetPropByDate<T>(string xDate = null, ISession s = null, string PropertyName = null) where T : CPersistable
            => Get<T, CAssetTrans>(s, new QueryParam
            {
                Select = PropertyName.IfEmpty("{0}." + typeof(T).Name.Substring(1)),
                Condition = Condition.Merge(
                    Condition.MakeNumeric("{0}.AssetGood", ID, true),
                    Condition.MakeLessThanOrEqual("{0}.Date", xDate)) +
                " order by {0}.Date desc, {0}.ID desc"
            });

        public CPlace GetPlace(string xDate = null, ISession s = null)
            => GetPropByDate<CPlace>(xDate, s);

        public CCenter GetCenter(string xDate = null, ISession s = null)
            => GetPropByDate<CCenter>(xDate, s);

        public CProject GetProject(string xDate = null, ISession s = null)
            => GetPropByDate<CProject>(xDate, s);

        /// <summary>
        /// CSubSb is used for both responsible and gainer, so the type name cannot pick the field
        /// and the field name is passed explicitly.
        /// </summary>
        public CSubSb GetResponsible(string xDate = null, ISession s = null)
            => GetPropByDate<CSubSb>(xDate, s, nameof(CAssetTrans.Responsible));

        public CSubSb GetGainer(string xDate = null, ISession s = null)
            => GetPropByDate<CSubSb>(xDate, s, nameof(CAssetTrans.Gainer));

        public CAssetLocation GetLocation(string xDate = null, ISession s = null)
            => GetPropByDate<CAssetLocation>(xDate, s, nameof(CAssetTrans.Location));

        public COrganization GetOrganization(string xDate = null, ISession s = null)
            => GetPropByDate<COrganization>(xDate, s);

        /// <summary>
        /// Passing "{0}" selects the transfer row itself instead of one of its fields.
        /// </summary>
        public CAssetTrans GetTrans(string xDate = null, ISession s = null) 
            => GetPropByDate<CAssetTrans>(xDate, s, "{0}");

        /// <summary>
        /// All trace entries of this asset, sorted by date, then ID.
        /// </summary>
        public IList<CAssetTrace> GetTraceList()
            => GetList<CAssetTrace>("{0}.AssetGood=" + ID + " order by {0}.Date, {0}.ID");

        #endregion

        #region [ properties + helpers ]

        // --- P
        public int TransID { get; set; }
        /// <summary>
        /// Flat copies of the current transfer's references, filled from query results. The Name,
        /// Code and ID helpers below give "", 0 or 0 when the reference is null.
        /// </summary>
        public CPlace Place { get; set; }  //مکان
        public CCenter Center { get; set; }  //مرکزهزینه
        public CProject Project { get; set; } //پروژه
        public CSubSb Gainer { get; set; }  //تحويل گيرنده
        public CSubSb Responsible { get; set; }  //مسئول
        public CAssetLocation Location { get; set; }  //محل استقرار
        public COrganization Organization { get; set; } //سازمان
        public string PlaceName { get => Place?.Name ?? ""; }
        public string CenterName { get => Center?.Name ?? ""; }
        public string ProjectName { get => Project?.Name ?? ""; }
        public string ResponsibleName { get => Responsible?.Name ?? ""; }
        public string ResponsibleCodeName { get => Responsible?.CodeName ?? ""; }
        public string GainerName { get => Gainer?.Name ?? ""; }
        public string LocationName { get => Location?.Name ?? ""; }
        public string OrganizationName { get => Organization?.Name ?? ""; }
        public long PlaceCode { get => Place?.Code ?? 0; }
        public long CenterCode { get => Center?.Code ?? 0; }
        public long ProjectCode { get => Project?.Code ?? 0; }
        public long ResponsibleCode { get => Responsible?.Code ?? 0; }
        public long GainerCode { get => Gainer?.Code ?? 0; }
        public long LocationCode { get => Location?.Code ?? 0; }
        public long OrganizationCode { get => Organization?.Code ?? 0; }
        public int PlaceID { get => Place?.ID ?? 0; }
        public int CenterID { get => Center?.ID ?? 0; }
        public int ProjectID { get => Project?.ID ?? 0; }
        public int ResponsibleID { get => Responsible?.ID ?? 0; }
        public int GainerID { get => Gainer?.ID ?? 0; }
        public int LocationID { get => Location?.ID ?? 0; }
        public int OrganizationID { get => Organization?.ID ?? 0; }
        public int Anbrsdno { get; set; }  //شماره رسيد انبار
        public int Anbhvlno { get; set; }  //شماره حواله انبار
        /// <summary>
        /// Sale details read through Sale, with "" or 0 when there is no sale.
        /// </summary>
        public double SaleAmount { get => Sale?.Cost ?? 0; }
        public string SaleDate { get => Sale?.Date ?? ""; }
        public string SaleDsc { get => Sale?.Dsc ?? ""; }

        // --- H
        public bool IsAsided(CAssetAside xAside, string xDate) =>
            xAside.StartDate.CompareTo(xDate) <= 0
            && xAside.EndDate.CompareTo(xDate) > 0;
        /// <summary>
        /// True if any set-aside period covers xDate. The start date is included and the end date
        /// is not: a period from 01/10 to 02/10 covers 01/10 but not 02/10. Asides must not be
        /// null.
        /// </summary>
        public bool IsAsided(string xDate)
        {
            foreach (CAssetAside xAside in Asides)
            {
                if (IsAsided(xAside, xDate)) return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule as IsAsided: the start date counts as inside, the end date does not, with
        /// dates compared as strings.
        /// </summary>
        public bool IsRepaired(CAssetRepair xRepair, string xDate) =>
            xRepair.StartDate.CompareTo(xDate) <= 0
            && xRepair.EndDate.CompareTo(xDate) > 0;
        /// <summary>
        /// True if any repair period covers xDate. Repairs must not be null.
        /// </summary>
        public bool IsRepaired(string xDate)
        {
            foreach (CAssetRepair xRepair in Repairs)
            {
                if (IsRepaired(xRepair, xDate)) return true;
            }
            return false;
        }

        #endregion
    }
}
