/*
 * Stores an asset transfer request with its item rows and loads them as ViewModel lists through
 * object-path queries built in QueryParam objects. It can also export the request's goods into a
 * new copy of an Access template database. For export, GetExportData checks each good's status.
 * For PR1 and PR2 requests it also checks that asset numbers continue without gaps from the
 * highest number already sent, using ValidateArrivalOrder and GetLastConfirmedArrivalAssetNo.
 * ExportToFile then picks a target table, and createCommand, insertSql and fillCommandParameters
 * build one parameterised insert that runs once per row inside a single OLE DB transaction. Save
 * validates the title first, and Delete reverses the arrival and status changes on the goods
 * before removing the request and its attachments.
 */
namespace Solvorio.Asset
{
    using Solvorio.Common;
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Drawing.Printing;
    using System.IO;

    /// <summary>
    //  Class    : CTransData
    //  CodeType : DataClass
    // 
    /// <summary>
    public class CTransData : CPersistable, IAttachmentMaster
    {
        /// <summary>
        /// Lists requests, newest ID first, with only the summary columns. cnd is a format string
        /// whose {0} placeholders become the alias "td", so a caller writes "{0}.Title like ..."
        /// rather than a fixed alias. Any literal braces in cnd must be doubled. cnd must not be
        /// null here, because string.Format throws on a null format.
        /// </summary>
        public static IList<ViewModel> GetList(DBSession dbs, string cnd)
        {
            cnd = string.Format(cnd, "td");

            var q = new QueryParam
            {
                From = @"CTransData td",
                Select = @"td.ID As ID,
                        td.Title As Title,
                        td.ConfirmDate As ConfirmDate,
                        td.PostDate As PostDate,
                        td.PermitRequest As PermitRequest    
                    ",
                Condition = cnd + " Order By td.ID Desc"
            };
            // The false flag is passed through unchanged to the base GetList, as in GetItems and
            // GetExportData.
            return GetList<ViewModel>(dbs, q, false);
        }

        /// <summary>
        /// Loads one request as a ViewModel with every editable header column. The integer id is
        /// written straight into the condition, so an unknown id yields whatever the base Get
        /// returns for no match.
        /// </summary>
        public static ViewModel Get(DBSession dbs, int id)
        {
            var q = new QueryParam
            {
                From = @"CTransData td",
                Select = @"td.ID As ID,td.Title As Title, td.ReadOnlyGoods As ReadOnlyGoods,
                        td.ConfirmDate As ConfirmDate,
                        td.PostDate As PostDate,
                        td.PermitRequest As PermitRequest,                        
                        td.PermitNamuid As PermitNamuid,
                        td.TransmitNamuid As TransmitNamuid,
                        td.Dareeame As Dareeame, td.Dareetkh As Dareetkh, 
                        td.Bossame As Bossame,td.Bosstkh As Bosstkh,
                        td.Divannamno As Divannamno,td.Divannamtkh As Divannamtkh,td.Divanray As Divanray,
                        td.Otherame As Otherame,td.Othertkh As Othertkh,
                        td.Transcust As Transcust,
                        td.Permuid As Permuid, 
                        td.Fishno As Fishno, td.Fishtkh As Fishtkh, td.Hesabno As Hesabno, td.Mablagh As Mablagh, 
                        td.Srtjlstkh As Srtjlstkh",
                Condition = $"td.ID={id.ToString()}"
            };
            return Get<ViewModel>(dbs, q);
        }

        /// <summary>
        /// Lists the item rows of request id, each joined to its good and the good's group, ordered
        /// by asset number. The optional cnd uses {0} for the item alias "i", and the request
        /// filter is added afterwards through Condition.Merge, so it applies whether or not cnd was
        /// given.
        /// </summary>
        public static IList<ViewModel> GetItems(DBSession dbs, int id, string cnd = null)
        {
            // The format step is skipped for null because string.Format would throw on a null
            // format string.
            if (cnd != null)
            {
                cnd = string.Format(cnd, "i");
            }
            cnd = Condition.Merge(cnd, "td.ID=" + id.ToString());

            // Left joins keep an item row even when its good or group is missing; the selected
            // columns then come back empty.
            var q = new QueryParam
            {
                From = @"CTransDataItem i left join i.TransData td left join i.AssetGood agood left join agood.AssetGroup agroup
                    ",
                Select = @"i.ID As ID,
                    agroup.Name As AssetGroupName, 
                    agood.Name As Name, 
                    agood.AssetNo As AssetNo,
                    agood.GainDate As GainDate,
                    agood.Name As AssetGoodName,
                    agood.Anbrsdno As Anbrsdno,
                    agood.Anbhvlno As Anbhvlno,
                    i.ComisunNo As ComisunNo,
                    i.Foroshcost As Foroshcost,
                    i.Mdtamnt As Mdtamnt",
                Condition = cnd + " Order By agood.AssetNo"
            };
            return GetList<ViewModel>(dbs, q, false);
        }

        /// <summary>
        /// ConfirmDate and PostDate are stored as strings. IsTransmitted and IsPosted treat any
        /// non-empty value as set, so clearing the string undoes the state.
        /// </summary>
        public string ConfirmDate { get; set; }
        public string PostDate { get; set; }
        /// <summary>
        /// Request kind. It decides which goods may be added, which numbering rules apply on
        /// export, which table the export writes to, and what Delete resets.
        /// </summary>
        public EPermitRequest PermitRequest { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Starts as true on every new instance until the stored value is loaded over it.
        /// </summary>
        public bool ReadOnlyGoods { get; set; } = true;
        public string PermitNamuid { get; set; }
        public string TransmitNamuid { get; set; }
        public string Bossame { get; set; }
        public string Bosstkh { get; set; }
        public string Dareeame { get; set; }
        public string Dareetkh { get; set; }
        public string Otherame { get; set; }
        public string Othertkh { get; set; }
        public string Divannamno { get; set; }
        public string Divannamtkh { get; set; }
        public int Divanray { get; set; }
        /// <summary>
        /// Item rows owned by this request. Delete, GetExportData and ValidateArrivalOrder iterate
        /// it directly, so it must be loaded before they run.
        /// </summary>
        public ISet<CTransDataItem> Items { get; set; }
        public bool IsPosted
        {
            get { return !CalrenorOther.Empty(this.PostDate); }
        }
        public bool IsTransmitted
        {
            get { return !CalrenorOther.Empty(this.ConfirmDate); }
        }

        public int Permuid { get; set; }
        public string Fishno { get; set; }
        public string Fishtkh { get; set; }
        public string Hesabno { get; set; }
        /// <summary>
        /// Stored as a double but exported through Convert.ToInt32, which rounds to the nearest
        /// whole number with ties to even, so 1250.5 is written as 1250.
        /// </summary>
        public double Mablagh { get; set; }
        public int CouId { get; set; }
        public int Transcust { get; set; }
        public int Bfrlable { get; set; }
        public string Srtjlstkh { get; set; }

        /// <summary>
        /// Updated by ExportToFile after it saves a new attachment list.
        /// </summary>
        public int AttachmentCount { get; set; }
        public string DocDescription { get; }

        #region Backup methods

        /// <summary>
        /// Returns "Arrival" when xArrival is true and null otherwise.
        /// </summary>
        public static string GetOprTableName(bool xArrival, EPermitRequest xPermitRequest)
        {
            string result = null;
            if (xArrival)
            {
                result = "Arrival";
            }

            return result;

        }
        /// <summary>
        /// Builds the export rows for this request and enforces the export rules first. Any item
        /// whose good is below the Confirm save status stops the export. So does a request at or
        /// beyond PR01 in the enum's order whose good has no ArrivalDate. PR1 allows only asset
        /// numbers below AssetUsablesMinNo, and PR2 allows only numbers at or above it. Each rule
        /// throws on the first item that breaks it.
        /// </summary>
        public IList<ViewModel> GetExportData(DBSession dbs)
        {
            // This value is formatted into the select list as the literal custuid expression, so
            // every exported row carries the same custuid.
            var mnameusable = CAssetMgr.Instance().AssetBudgetCode;

            foreach (CTransDataItem fs in this.Items)
            {
                if (fs.AssetGood.SaveStatus < EAssetGoodSaveStatus.Confirm)
                {
                    throw new Exception("در درخواست مال تاييد نشده وجود دارد");
                }

                if (this.PermitRequest >= EPermitRequest.PR01  && CalrenorOther.Empty(fs.AssetGood.ArrivalDate))
                {
                    throw new Exception("در درخواست مال ارسال نشده به دارايي وجود دارد");
                }

                if (this.PermitRequest == EPermitRequest.PR1 && fs.AssetGood.AssetNo >= CAssetMgr.Instance().AssetUsablesMinNo)
                {
                    throw new Exception("در درخواست اموال در حكم مصرف وجود دارد");
                }

                if (this.PermitRequest == EPermitRequest.PR2 && fs.AssetGood.AssetNo < CAssetMgr.Instance().AssetUsablesMinNo)
                {
                    throw new Exception("در درخواست اموال غير مصرفي وجود دارد");
                }
            }

            // For PR1 and PR2 the item numbers must form a gap-free run continuing the numbers
            // already sent. Otherwise ValidateArrivalOrder throws before any query runs.
            if (this.PermitRequest == EPermitRequest.PR1 || this.PermitRequest == EPermitRequest.PR2)
            {
                ValidateArrivalOrder(dbs);
                
            }
            
            var cnd = Condition.MakeNumeric("{0}.TransData.ID", this.ID, true);
            cnd = string.Format(cnd, "i");

            // The lower-case aliases here are the keys that fillCommandParameters reads back from
            // each ViewModel, so renaming one breaks the export for every table that uses it. Rows
            // come back ordered by AssetNo, which the label check below relies on.
            var q = new QueryParam
            {
                From = @"CTransDataItem i",
                Select = string.Format(
                    @"i.AssetGood.AssetGroup.Code As kalauid,
                    i.AssetGood.CurrentStatus As curstate,
                    i.AssetGood.OwnershipType As acqtyp,
                    i.AssetGood.Anbrsdno As anbrsdno,
                    i.AssetGood.Anbhvlno As anbhvlno,
                    {0} As custuid,
                    i.AssetGood.AssetNo As lable,
                    0 As amvuid,
                    i.TransData.PermitNamuid As namuid,
                    SUBSTRING(i.AssetGood.GainDate,1,4) As year,
                    i.AssetGood.Comments As desc,
                    i.AssetGood.AssetValue As cost,
                    0 As transfer,
                    i.AssetGood.Value0 As uid1,                                
                    i.AssetGood.Value1 As uid2,                                
                    i.AssetGood.Value2 As uid3,                                
                    i.AssetGood.Value3 As uid4,                                
                    i.AssetGood.Value4 As desc1,                                
                    i.AssetGood.Value5 As desc2,                                
                    i.AssetGood.Value6 As desc3,                                
                    i.AssetGood.Value7 As desc4,  
                    i.TransData.CouId As couid,
                    i.TransData.PermitRequest As optyp,
                    i.TransData.Bossame As bossame,
                    i.TransData.Bosstkh As bosstkh,
                    i.TransData.Dareeame As dareeame,
                    i.TransData.Dareetkh As dareetkh,
                    i.TransData.Otherame As otherame,
                    i.TransData.Othertkh As othertkh,
                    i.TransData.Transcust As transcust,
                    i.TransData.Divannamno As divannamno,
                    i.TransData.Divannamtkh As divannamtkh,
                    i.TransData.Divanray As divanray,
                    i.Mdtamnt As mdtamnt,
                    0 As acttyp,
                    i.TransData.Permuid As permuid,
                    i.TransData.Fishno As fishno,
                    i.TransData.Fishtkh As fishtkh,
                    i.TransData.Hesabno As hesabno,
                    i.TransData.Mablagh As mablagh,
                    i.Foroshcost As foroshcost,
                    i.TransData.Srtjlstkh As srtjlstkh,
                    i.TransData.Bfrlable As bfrlable
                ", mnameusable),
                Condition = cnd + " Order By i.AssetGood.AssetNo"
            };

            var items = GetList<ViewModel>(dbs, q, false);

            if (items.Count > 0)
            {
                if (this.PermitRequest == EPermitRequest.PR1 || this.PermitRequest == EPermitRequest.PR2)
                {
                    // Works out the highest number already sent in the same numbering range,
                    // excluding this request's own goods.
                    var lastNo = GetLastConfirmedArrivalAssetNo(dbs);

                    // items[0] holds the smallest label because of the AssetNo ordering. If the
                    // last sent number is 120, the first label must be 121, or the export throws
                    // with the expected starting number.
                    if (Convert.ToInt32(items[0]["lable"]) != lastNo + 1)
                    {
                        throw new Exception("شماره برچسب ها از  " + Convert.ToString(lastNo + 1) + "  شروع نشده است");
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Returns the goods that may still be added to this request. A good qualifies when its
        /// save status is above 1 and its current status is at most CS14. PR1 limits it to numbers
        /// below AssetUsablesMinNo and PR2 to numbers at or above it. The good must not already be
        /// an item of this request. For PR1/PR2 its arrival date must be empty, and for other kinds
        /// it must be filled in. The {0} placeholders are passed unformatted to CAssetGood.GetList.
        /// </summary>
        public IList<ViewModel> GetGoodsToAdd(DBSession dbs)
        {
            string cnd = "";

            cnd = Condition.Merge(cnd, " {0}.SaveStatus > 1 ");
            cnd = Condition.Merge(cnd, "{0}.CurrentStatus <= " + Convert.ToString((int)ECurrentStatus.CS14));

            switch (PermitRequest)
            {
                case EPermitRequest.PR1:
                    cnd = Condition.Merge(cnd, "{0}.AssetNo<" + CAssetMgr.Instance().AssetUsablesMinNo.ToString());
                    break;
                case EPermitRequest.PR2:
                    cnd = Condition.Merge(cnd, "{0}.AssetNo>=" + CAssetMgr.Instance().AssetUsablesMinNo.ToString());
                    break;
                default:
                    break;
            }



            // Excludes goods already on this request, so adding the same good twice is not
            // offered. The request ID is concatenated into the subquery.
            cnd = Condition.Merge(cnd, @"{0}.ID not in (Select di.AssetGood.ID From CTransDataItem di 
                          Where di.TransData.ID =" + this.ID.ToString() + ")");

            // IsNull(x,'') treats a null ArrivalDate the same as an empty string in both branches.
            if (this.PermitRequest == EPermitRequest.PR1 || this.PermitRequest == EPermitRequest.PR2)
            {
                cnd = Condition.Merge(cnd, "IsNull({0}.ArrivalDate, '')=''");
            }
            else
            {
                cnd = Condition.Merge(cnd, "IsNull({0}.ArrivalDate, '')<>''");
            }


            return CAssetGood.GetList(dbs, cnd + " Order By {0}.AssetNo");
        }
        /// <summary>
        /// Creates an item linked both ways to this request and the given good. It is not added to
        /// Items here.
        /// </summary>
        public CTransDataItem NewItem(CAssetGood good)
        {
            return new CTransDataItem
            {
                TransData = this,
                AssetGood = good
            };
        }
        /// <summary>
        /// Finds the highest asset number among goods that already have an ArrivalDate and are not
        /// items of this request, limited to the same range as GetGoodsToAdd for PR1 and PR2. No
        /// match gives 0.
        /// </summary>
        public int GetLastConfirmedArrivalAssetNo(DBSession dbs)
        {
            string cond = @"g.ID Not In (Select i.AssetGood.ID From CTransDataItem i Where i.TransData.ID=" + this.ID.ToString() + @") 
                        And IsNull(g.ArrivalDate,'')<>''";

            switch (this.PermitRequest)
            {
                case EPermitRequest.PR1:
                    cond = Condition.Merge(cond, "g.AssetNo<" + CAssetMgr.Instance().AssetUsablesMinNo.ToString());
                    break;
                case EPermitRequest.PR2:
                    cond = Condition.Merge(cond, "g.AssetNo>=" + CAssetMgr.Instance().AssetUsablesMinNo.ToString());
                    break;
                default:
                    break;
            }

            string hql = "select max(g.AssetNo) from CAssetGood g where " + cond;


            // The max aggregate returns a single value, and with no matching goods that value is
            // null.
            var lastNoViewModel = dbs.GetFirstResult(hql);

            int lastNo = (lastNoViewModel == null) ? 0 : Convert.ToInt32(lastNoViewModel);

            // For PR2 with no arrived goods yet, the base becomes AssetUsablesMinNo, so the first
            // expected number is AssetUsablesMinNo + 1. A PR1 request starting from nothing
            // expects 1.
            if (lastNo == 0 && this.PermitRequest == EPermitRequest.PR2)
            {
                lastNo = CAssetMgr.Instance().AssetUsablesMinNo;
            }

            return lastNo;
        }
        /// <summary>
        /// Checks that the request's asset numbers continue the sent sequence without gaps. It
        /// first takes the smallest and largest numbers in Items. The smallest must not be above
        /// last sent + 1, and every number from last sent + 1 up to the largest must be present.
        /// With last sent 100, items 102 and 103 fail the first check, and items 101, 102 and 104
        /// fail the loop at 103. Numbers at or below the last sent number are not rejected here.
        /// </summary>
        public void ValidateArrivalOrder(DBSession dbs)
        {
            // Seeds for the min/max scan. With an empty Items the minimum stays int.MaxValue, so
            // the first check throws.
            int firstLabelInForm = int.MaxValue;
            int lastLabelinForm = 0;

            foreach (CTransDataItem item in Items)
            {
                if (item.AssetGood.AssetNo < firstLabelInForm)
                {
                    firstLabelInForm = item.AssetGood.AssetNo;
                }

                if (item.AssetGood.AssetNo > lastLabelinForm)
                {
                    lastLabelinForm = item.AssetGood.AssetNo;
                }
            }

            int lastLableInDaftar = GetLastConfirmedArrivalAssetNo(dbs);

            if (firstLabelInForm > lastLableInDaftar + 1)
            {
                throw new Exception("آخرين شماره ارسال شده " + lastLableInDaftar.ToString() + " است. و مال شماره " + (lastLableInDaftar + 1).ToString() + " در درخواست وجود ندارد");
            }

            // Each number in the range triggers a scan over Items, so the work grows with the
            // range length times the item count.
            for (int i = lastLableInDaftar + 1; i <= lastLabelinForm; i++)
            {
                bool found = false;

                foreach (CTransDataItem item in Items)
                {
                    if (item.AssetGood.AssetNo == i)
                    {
                        found = true;
                        break;
                    }
                }

                if (found == false)
                {
                    throw new Exception("شماره اموال به ترتيب نيست. مال شماره " + i.ToString() + " در درخواست وجود ندارد");
                }
            }

        }
        #endregion
        /// <summary>
        /// Runs the base load hook, then reads the item count through a null-conditional, so a null
        /// Items set does not throw here.
        /// </summary>
        public override void OnGetX(NHibernate.ISession dbs)
        {
            base.OnGetX(dbs);
            var itemCount = this.Items?.Count;
        }
        /// <summary>
        /// Refuses once ConfirmDate is set. Otherwise it first restores each good: PR1/PR2 goods
        /// lose their ArrivalDate, so GetGoodsToAdd offers them again, and CurrentStatus goes back
        /// to PrevStatus when one was recorded. Each good is saved through the same session before
        /// the request row is deleted, and the attachments stored under this ID are removed last.
        /// </summary>
        public override int Delete(DBSession xdbs)
        {
            if (IsTransmitted == true)
            {
                throw new Exception("درخواست تاييد نهايي شده قابل حذف نيست");
            }

            foreach (CTransDataItem item in Items)
            {
                if (PermitRequest == EPermitRequest.PR1 || PermitRequest == EPermitRequest.PR2)
                {
                    item.AssetGood.ArrivalDate = null;
                }

                // A PrevStatus of 0 means nothing was recorded, so the current status is left
                // unchanged.
                if (item.AssetGood.PrevStatus != 0)
                {
                    item.AssetGood.CurrentStatus = item.AssetGood.PrevStatus;
                }

                xdbs.Save(item.AssetGood);
            }

            var id = base.Delete(xdbs);

            // Uses this.ID after the base delete; the attachment list is keyed by the request's
            // ID.
            AttachmentList.Delete(this.ID);

            return id;
        }

        /// <summary>
        /// Throws when Title is empty. It is the only header check Save performs.
        /// </summary>
        public void Validation()
        {
            if (CalrenorOther.Empty(this.Title))
            {
                throw new Exception("عنوان درخواست وارد نشده است");
            }
        }
        /// <summary>
        /// Validation runs first, so a request without a title never reaches the base save.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            this.Validation();

            base.Save(xDbs);
        }

        /// <summary>
        /// Builds an OleDbCommand whose parameter list matches the columns of the given export
        /// table, each filled with DBNull or a fixed default. The OLE DB provider binds parameters
        /// by position, not by name, so the order here must match the Values list in insertSql for
        /// the same table. An unknown table name returns a command with no parameters.
        /// </summary>
        OleDbCommand createCommand(string tableName)
        {
            OleDbCommand cmd = new OleDbCommand();

            switch (tableName)
            {
                case "Arrival":
                case "Arrival_hokmmasrafi":
                    cmd.Parameters.AddWithValue("@kalauid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@curstate", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@acqtyp", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbrsdno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbhvlno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@custuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@lable", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@amvuid", 0);
                    cmd.Parameters.AddWithValue("@namuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@year", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@cost", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@transfer", 0);
                    cmd.Parameters.AddWithValue("@uid1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@couid", System.DBNull.Value);
                    break;
                case "Perm":
                    cmd.Parameters.AddWithValue("@kalauid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@curstate", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@acqtyp", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbrsdno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbhvlno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@custuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@lable", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@amvuid", 0);
                    cmd.Parameters.AddWithValue("@namuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@year", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@cost", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@transfer", 0);
                    cmd.Parameters.AddWithValue("@uid1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@optyp", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@bossame", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@bosstkh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@dareeame", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@dareetkh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@otherame", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@othertkh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@transcust", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@divannamno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@divannamtkh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@divanray", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@mdtamnt", System.DBNull.Value);
                    break;
                case "TransmitOut":
                    cmd.Parameters.AddWithValue("@custuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@lable", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@amvuid", 0);
                    cmd.Parameters.AddWithValue("@namuid", System.DBNull.Value);
                    // acttyp is fixed per table: 16002 for TransmitOut and 16001 for TransmitIn.
                    // fillCommandParameters writes the same constants again.
                    cmd.Parameters.AddWithValue("@acttyp", 16002);
                    cmd.Parameters.AddWithValue("@permuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@transcust", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@fishno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@fishtkh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@hesabno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@mablagh", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@foroshcost", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@srtjlstkh", System.DBNull.Value);
                    break;
                case "TransmitIn":
                    cmd.Parameters.AddWithValue("@kalauid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@curstate", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@acqtyp", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbrsdno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@anbhvlno", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@custuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@lable", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@amvuid", 0);
                    cmd.Parameters.AddWithValue("@namuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@year", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@cost", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@uid4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc1", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc2", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc3", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@desc4", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@acttyp", 16001);
                    cmd.Parameters.AddWithValue("@transcust", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@bfrlable", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@permuid", System.DBNull.Value);
                    cmd.Parameters.AddWithValue("@srtjlstkh", System.DBNull.Value);
                    break;

            }

            return cmd;
        }
        /// <summary>
        /// Copies one export row into the parameters that createCommand created for the same table
        /// name. Integer columns go through Convert.ToInt32, so a fractional cost or amount is
        /// rounded and a non-numeric value throws. Text columns go through Convert.ToString. The
        /// final loop turns any parameter still holding null into DBNull.Value before the insert
        /// runs.
        /// </summary>
        void fillCommandParameters(string tableName, OleDbCommand cmd, ViewModel asset)
        {
            switch (tableName)
            {
                case "Arrival":
                case "Arrival_hokmmasrafi":
                    cmd.Parameters["@kalauid"].Value = Convert.ToInt32(asset["kalauid"]);
                    cmd.Parameters["@curstate"].Value = Convert.ToInt32(asset["curstate"]);
                    cmd.Parameters["@acqtyp"].Value = Convert.ToInt32(asset["acqtyp"]);
                    cmd.Parameters["@anbrsdno"].Value = Convert.ToInt32(asset["anbrsdno"]);
                    cmd.Parameters["@anbhvlno"].Value = Convert.ToInt32(asset["anbhvlno"]);
                    cmd.Parameters["@custuid"].Value = Convert.ToInt32(asset["custuid"]);
                    cmd.Parameters["@lable"].Value = Convert.ToInt32(asset["lable"]);
                    cmd.Parameters["@amvuid"].Value = Convert.ToInt32(asset["amvuid"]);
                    cmd.Parameters["@namuid"].Value = Convert.ToString(asset["namuid"]);
                    cmd.Parameters["@year"].Value = Convert.ToInt32(asset["year"]);
                    cmd.Parameters["@desc"].Value = Convert.ToString(asset["desc"]);
                    cmd.Parameters["@cost"].Value = Convert.ToInt32(asset["cost"]);
                    cmd.Parameters["@transfer"].Value = Convert.ToInt32(asset["transfer"]);
                    cmd.Parameters["@uid1"].Value = Convert.ToString(asset["uid1"]);
                    cmd.Parameters["@uid2"].Value = Convert.ToString(asset["uid2"]);
                    cmd.Parameters["@uid3"].Value = Convert.ToString(asset["uid3"]);
                    cmd.Parameters["@uid4"].Value = Convert.ToString(asset["uid4"]);
                    cmd.Parameters["@desc1"].Value = Convert.ToString(asset["desc1"]);
                    cmd.Parameters["@desc2"].Value = Convert.ToString(asset["desc2"]);
                    cmd.Parameters["@desc3"].Value = Convert.ToString(asset["desc3"]);
                    cmd.Parameters["@desc4"].Value = Convert.ToString(asset["desc4"]);
                    cmd.Parameters["@couid"].Value = Convert.ToInt32(asset["couid"]);
                    break;
                case "Perm":
                    cmd.Parameters["@kalauid"].Value = Convert.ToInt32(asset["kalauid"]);
                    // The Perm and TransmitIn branches read the key "Curstate", while the select
                    // list names the column curstate.
                    cmd.Parameters["@curstate"].Value = Convert.ToInt32(asset["Curstate"]);
                    cmd.Parameters["@acqtyp"].Value = Convert.ToInt32(asset["acqtyp"]);
                    cmd.Parameters["@anbrsdno"].Value = Convert.ToInt32(asset["anbrsdno"]);
                    cmd.Parameters["@anbhvlno"].Value = Convert.ToInt32(asset["anbhvlno"]);
                    cmd.Parameters["@custuid"].Value = Convert.ToInt32(asset["custuid"]);
                    cmd.Parameters["@lable"].Value = Convert.ToInt32(asset["lable"]);
                    cmd.Parameters["@amvuid"].Value = Convert.ToInt32(asset["amvuid"]);
                    cmd.Parameters["@namuid"].Value = Convert.ToString(asset["namuid"]);
                    cmd.Parameters["@year"].Value = Convert.ToInt32(asset["year"]);
                    cmd.Parameters["@desc"].Value = Convert.ToString(asset["desc"]);
                    cmd.Parameters["@cost"].Value = Convert.ToInt32(asset["cost"]);
                    cmd.Parameters["@transfer"].Value = Convert.ToInt32(asset["transfer"]);
                    cmd.Parameters["@uid1"].Value = Convert.ToString(asset["uid1"]);
                    cmd.Parameters["@uid2"].Value = Convert.ToString(asset["uid2"]);
                    cmd.Parameters["@uid3"].Value = Convert.ToString(asset["uid3"]);
                    cmd.Parameters["@uid4"].Value = Convert.ToString(asset["uid4"]);
                    cmd.Parameters["@desc1"].Value = Convert.ToString(asset["desc1"]);
                    cmd.Parameters["@desc2"].Value = Convert.ToString(asset["desc2"]);
                    cmd.Parameters["@desc3"].Value = Convert.ToString(asset["desc3"]);
                    cmd.Parameters["@desc4"].Value = Convert.ToString(asset["desc4"]);
                    cmd.Parameters["@optyp"].Value = Convert.ToInt32(asset["optyp"]);
                    cmd.Parameters["@bossame"].Value = Convert.ToString(asset["bossame"]);
                    cmd.Parameters["@bosstkh"].Value = Convert.ToString(asset["bosstkh"]);
                    cmd.Parameters["@dareeame"].Value = Convert.ToString(asset["dareeame"]);
                    cmd.Parameters["@dareetkh"].Value = Convert.ToString(asset["dareetkh"]);
                    cmd.Parameters["@otherame"].Value = Convert.ToString(asset["otherame"]);
                    cmd.Parameters["@othertkh"].Value = Convert.ToString(asset["othertkh"]);
                    cmd.Parameters["@transcust"].Value = Convert.ToInt32(asset["transcust"]);
                    cmd.Parameters["@divannamno"].Value = Convert.ToString(asset["divannamno"]);
                    cmd.Parameters["@divannamtkh"].Value = Convert.ToString(asset["divannamtkh"]);
                    cmd.Parameters["@divanray"].Value = Convert.ToInt32(asset["divanray"]);
                    cmd.Parameters["@mdtamnt"].Value = Convert.ToInt32(asset["mdtamnt"]);
                    break;
                case "TransmitOut":
                    cmd.Parameters["@custuid"].Value = Convert.ToInt32(asset["custuid"]);
                    cmd.Parameters["@lable"].Value = Convert.ToInt32(asset["lable"]);
                    cmd.Parameters["@amvuid"].Value = Convert.ToInt32(asset["amvuid"]);
                    cmd.Parameters["@namuid"].Value = Convert.ToString(asset["namuid"]);
                    cmd.Parameters["@acttyp"].Value = 16002;
                    cmd.Parameters["@permuid"].Value = Convert.ToInt32(asset["permuid"]);
                    cmd.Parameters["@transcust"].Value = Convert.ToInt32(asset["transcust"]);
                    cmd.Parameters["@fishno"].Value = Convert.ToString(asset["fishno"]);
                    cmd.Parameters["@fishtkh"].Value = Convert.ToString(asset["fishtkh"]);
                    cmd.Parameters["@hesabno"].Value = Convert.ToString(asset["hesabno"]);
                    cmd.Parameters["@mablagh"].Value = Convert.ToInt32(asset["mablagh"]);
                    cmd.Parameters["@foroshcost"].Value = Convert.ToInt32(asset["foroshcost"]);
                    cmd.Parameters["@srtjlstkh"].Value = Convert.ToString(asset["srtjlstkh"]);
                    break;
                case "TransmitIn":
                    cmd.Parameters["@kalauid"].Value = Convert.ToInt32(asset["kalauid"]);
                    cmd.Parameters["@curstate"].Value = Convert.ToInt32(asset["Curstate"]);
                    cmd.Parameters["@acqtyp"].Value = Convert.ToInt32(asset["acqtyp"]);
                    cmd.Parameters["@anbrsdno"].Value = Convert.ToInt32(asset["anbrsdno"]);
                    cmd.Parameters["@anbhvlno"].Value = Convert.ToInt32(asset["anbhvlno"]);
                    cmd.Parameters["@custuid"].Value = Convert.ToInt32(asset["custuid"]);
                    cmd.Parameters["@lable"].Value = Convert.ToInt32(asset["lable"]);
                    cmd.Parameters["@amvuid"].Value = Convert.ToInt32(asset["amvuid"]);
                    cmd.Parameters["@namuid"].Value = Convert.ToString(asset["namuid"]);
                    cmd.Parameters["@year"].Value = Convert.ToInt32(asset["year"]);
                    cmd.Parameters["@desc"].Value = Convert.ToString(asset["desc"]);
                    cmd.Parameters["@cost"].Value = Convert.ToInt32(asset["cost"]);
                    cmd.Parameters["@uid1"].Value = Convert.ToString(asset["uid1"]);
                    cmd.Parameters["@uid2"].Value = Convert.ToString(asset["uid2"]);
                    cmd.Parameters["@uid3"].Value = Convert.ToString(asset["uid3"]);
                    cmd.Parameters["@uid4"].Value = Convert.ToString(asset["uid4"]);
                    cmd.Parameters["@desc1"].Value = Convert.ToString(asset["desc1"]);
                    cmd.Parameters["@desc2"].Value = Convert.ToString(asset["desc2"]);
                    cmd.Parameters["@desc3"].Value = Convert.ToString(asset["desc3"]);
                    cmd.Parameters["@desc4"].Value = Convert.ToString(asset["desc4"]);
                    cmd.Parameters["@acttyp"].Value = 16001;
                    cmd.Parameters["@transcust"].Value = Convert.ToInt32(asset["transcust"]);
                    cmd.Parameters["@bfrlable"].Value = Convert.ToInt32(asset["bfrlable"]);
                    cmd.Parameters["@permuid"].Value = Convert.ToInt32(asset["permuid"]);
                    cmd.Parameters["@srtjlstkh"].Value = Convert.ToString(asset["srtjlstkh"]);
                    break;

            }

            // Covers every parameter, including ones a branch did not set.
            foreach (OleDbParameter p in cmd.Parameters)
            {
                if (p.Value == null)
                {
                    p.Value = DBNull.Value;
                }
            }
        }
        /// <summary>
        /// Returns the insert statement for the table. The column list and the Values list stay in
        /// the same order as the parameters from createCommand. An unknown name returns an empty
        /// string.
        /// </summary>
        string insertSql(string tableName)
        {
            string sqlStatment = "";

            switch (tableName)
            {
                case "Arrival":
                case "Arrival_hokmmasrafi":
                    sqlStatment = @"Insert Into " + tableName + @" ([kalauid],[curstate],[acqtyp],[anbrsdno],[anbhvlno],[custuid],[lable],[amvuid],[namuid],[year],[desc],[cost],[transfer],[uid1],[uid2],[uid3],[uid4],[desc1],[desc2],[desc3],[desc4],[couid]) 
                            Values (@kalauid,@curstate,@acqtyp,@anbrsdno,@anbhvlno,@custuid,@lable,@amvuid,@namuid,@year,@desc,@cost,@transfer,@uid1,@uid2,@uid3,@uid4,@desc1,@desc2,@desc3,@desc4,@couid)";
                    break;
                case "Perm":
                    sqlStatment = @"Insert into " + tableName + @" ([kalauid],[curstate],[acqtyp],[anbrsdno],[anbhvlno],[custuid],[lable],[amvuid],[namuid],[year],[desc],[cost],[transfer],[uid1],[uid2],[uid3],[uid4],[desc1],[desc2],[desc3],[desc4],[optyp],[bossame],[bosstkh],[dareeame],[dareetkh],[otherame],[othertkh],[transcust],[divannamno],[divannamtkh],[divanray],[mdtamnt]) 
                            Values (@kalauid,@curstate,@acqtyp,@anbrsdno,@anbhvlno,@custuid,@lable,@amvuid,@namuid,@year,@desc,@cost,@transfer,@uid1,@uid2,@uid3,@uid4,@desc1,@desc2,@desc3,@desc4,@optyp,@bossame,@bosstkh,@dareeame,@dareetkh,@otherame,@othertkh,@transcust,@divannamno,@divannamtkh,@divanray,@mdtamnt)";
                    break;
                case "TransmitOut":
                    // The column is spelled trnscust while the parameter is @transcust. Because
                    // binding is by position, the value still lands in that column.
                    sqlStatment = @"Insert Into " + tableName + @" ([custuid],[lable],[amvuid],[namuid],[acttyp],[permuid],[trnscust],[fishno],[fishtkh],[hesabno],[mablagh],[foroshcost],[srtjlstkh])
                         Values (@custuid,@lable,@amvuid,@namuid,@acttyp,@permuid,@transcust,@fishno,@fishtkh,@hesabno,@mablagh,@foroshcost,@srtjlstkh)";
                    break;
                case "TransmitIn":
                    sqlStatment = @"Insert into " + tableName + @" ([kalauid],[curstate],[acqtyp],[anbrsdno],[anbhvlno],[custuid],[lable],[amvuid],[namuid],[year],[desc],[cost],[uid1],[uid2],[uid3],[uid4],[desc1],[desc2],[desc3],[desc4],[acttyp],[trnscust],[bfrlable],[permuid],[srtjlstkh]) 
                        Values (@kalauid,@curstate,@acqtyp,@anbrsdno,@anbhvlno,@custuid,@lable,@amvuid,@namuid,@year,@desc,@cost,@uid1,@uid2,@uid3,@uid4,@desc1,@desc2,@desc3,@desc4,@acttyp,@transcust,@bfrlable,@permuid,@srtjlstkh)";
                    break;

            }

            return sqlStatment;
        }
        /// <summary>
        /// Copies the TransData.mdb template into the same folder under a timestamped name and
        /// returns the copy. path is joined by plain concatenation, so it must already end with a
        /// directory separator.
        /// </summary>
        FileInfo copyFile(string path)
        {
            FileInfo mdbTemplate = new FileInfo(path + @"TransData.mdb");

            // Starts from today's date from CalrenorDateTime.ShamsiToday, then " - ", then the
            // six-digit time. Slashes become dashes, spaces are removed, so the joiner becomes a
            // single dash, and colons are removed.
            string newFileName = (CalrenorDateTime.ShamsiToday() + " - " + DateTime.Now.ToString("HHmmss")).Replace("/", "-").Replace(" ", "").Replace(":", "");
            newFileName = path + newFileName + ".mdb";

            FileInfo mdbFile = new FileInfo(newFileName);

            // CopyTo without overwrite throws if the target exists, so a second export into the
            // same folder within the same second fails here before any row is written.
            mdbTemplate.CopyTo(mdbFile.FullName);

            return mdbFile;
        }
        /// <summary>
        /// Writes this request's export rows into a fresh copy of the template and returns that
        /// file. GetExportData runs first, so every validation failure throws before any file is
        /// created. When attach is true, the new file is also saved as an attachment of this
        /// request.
        /// </summary>
        public FileInfo ExportToFile(DBSession dbs, string filePath, bool attach)
        {
            var items = GetExportData(dbs);

            // An empty result stops the export even when validation passed.
            if (items.Count == 0)
            {
                throw new Exception("در درخواست مالي وجود ندارد");
            }
            string optype = null;

            // Table choice: PR1 goes to Arrival and PR2 to Arrival_hokmmasrafi. Any other kind
            // goes to TransmitOut once ConfirmDate is set, and to Perm before that.
            if (this.PermitRequest == EPermitRequest.PR1 || this.PermitRequest == EPermitRequest.PR2)
            {
                optype = (this.PermitRequest == EPermitRequest.PR1) ? "Arrival" : "Arrival_hokmmasrafi";
            }
            else
            {
                if (!CalrenorOther.Empty(ConfirmDate))
                {
                    optype = "TransmitOut";
                }
                else
                {
                    optype = "Perm";
                }
            }



            OleDbConnection cnn = null;
            OleDbTransaction trans = null;
            FileInfo mdbFile = null;
            try
            {
                //Copy the file to the specified path
                mdbFile = copyFile(filePath);

                cnn = new OleDbConnection("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = " + mdbFile.FullName);

                // The same command object is reused for every row; only parameter values change
                // between inserts.
                OleDbCommand cmd = createCommand(optype);

                string sql = insertSql(optype);

                cmd.CommandText = sql;
                cnn.Open();
                // All inserts share one transaction, so a row that fails rolls back every row
                // already written. The copied file stays on disk either way.
                trans = cnn.BeginTransaction();
                cmd.Connection = cnn;
                cmd.Transaction = trans;

                // The ViewModel keys read here come from the aliases in GetExportData's select
                // list.
                foreach (ViewModel item in items)
                {
                    fillCommandParameters(optype, cmd, item);
                    cmd.ExecuteNonQuery();
                }

                // The connection is closed before attaching, so the file is complete and no longer
                // open when Attachment.Load reads it.
                trans.Commit();
                cnn.Close();

                if (attach == true)
                {
                    var attachmentList = AttachmentList.New();
                    // Loads the finished file as an attachment named after the target table, then
                    // saves it as a new list under this request's ID.
                    var attachment = Attachment.Load(mdbFile.FullName, 0);
                    attachment.Name = optype;

                    ((System.Collections.ObjectModel.Collection<Attachment>)attachmentList).Add(attachment);
                    attachmentList.ID = this.ID;
                    attachmentList.Save();
                    // Keeps the in-memory count in line with the saved list.
                    this.AttachmentCount = attachmentList.AttachmentCount;
                }


                return mdbFile;
            }
            catch (Exception ex)
            {
                // Rollback is attempted only while the connection is still open. Any error from it
                // is swallowed so that the export's own exception is the one rethrown.
                if (cnn != null && cnn.State != System.Data.ConnectionState.Closed)
                {
                    try
                    {
                        trans.Rollback();
                    }
                    catch
                    {
                    }
                }

                throw ex;
            }
            finally
            {
                // Closes the connection on both success and failure paths if it is still open.
                if (cnn != null && cnn.State == System.Data.ConnectionState.Open)
                {
                    cnn.Close();
                }
            }

        }

        /// <summary>
        /// Attachments can be changed only on a saved request that is not a system object.
        /// </summary>
        public bool ModifiableAttachments
        {
            get { return !(this.IsSystemObj || this.IsNew); }
        }
    }
}
