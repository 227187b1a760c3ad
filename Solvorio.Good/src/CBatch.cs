/*
 * Represents a batch of a good, looked up for get-or-new by Good and BatchNo, with a barcode, two
 * free properties and expiry dates held in ExpireDate and ExpireMDate. New can generate the next
 * barcode from the last one stored. Validate rejects a missing good, a missing number or a number
 * already used by another batch of the same good. The save hooks fill ExpireDate from ExpireMDate
 * and refresh the good's barcodes. Static helpers find batches by good or condition, or resolve
 * goods from a scanned barcode, each opening and closing its own DBSession.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Criterion;

namespace Solvorio.Good
{
    [GetOrNew("Good,BatchNo", 
        "Name,Prop1,Prop2,ExpireDate,ExpireMDate", 
        EGetOrNewConflictOptions.OverrideCurrent, 
        EGetOrNewMatchOptions.AnyPropMatch)]
    public class CBatch : CPersistable, ITagedReportRow
    {
        /// <summary>
        /// Takes precedence over ExpireDate for display, and when ExpireDate is empty it is the
        /// value ExpireDate is derived from on save.
        /// </summary>
        public string ExpireMDate { get; set; }
        public double CalcQtyOut { get; set; }
        public double CalcQtyIn { get; set; }
        public double CalcQty { get; set; }

        public string ExpireDate { get; set; }
        public IGood Good { get; set; }
        public string Prop2 { get; set; }
        public string Prop1 { get; set; }
        public string Name { get; set; }

        public string Title
        {
            get
            {
                // Joins the non-empty parts with single spaces, e.g. Barcode "6261", empty Name
                // and BatchNo "B7" give "6261 B7".
                return Barcode + (string.IsNullOrEmpty(Barcode) ? "" : " ") + Name + (string.IsNullOrEmpty(Name) ? "" : " ") + BatchNo;
            }
        }
        
        public string BatchNo { get; set; }
        public string Barcode { get; set; }
        public int GoodID { get { return Good?.ID ?? 0; } }

        public string GoodName
        {
            get
            {
                if (Good != null)
                    return Good.CodeName; 
                return "";
            }
        }

        public string Text
        {
            // Dash-separated, skipping empty parts: BatchNo "B7", Name "Red" and an empty
            // ExpireDate give "B7-Red".
            get { return BatchNo + (CalrenorOther.Empty(Name) ? "" : "-" + Name) + (CalrenorOther.Empty(ExpireDate) ? "" : "-" + ExpireDate); }
        }

        public string DisplayExpireDate
        {
            get
            {
                if (!CalrenorOther.Empty(ExpireMDate))
                    return ExpireMDate;
                else
                    return ExpireDate;
            }
        }

        /// <summary>
        /// Creates an unsaved batch. With GenBarcode the next number comes from the most recently
        /// inserted batch whose barcode starts with 626 followed by the company code; otherwise
        /// Barcode stays null.
        /// </summary>
        public static CBatch New(IGood good, bool GenBarcode = false)
        {
            string Barcode = null;
            
            if(GenBarcode)
            {
                var CoCode = CGoodMgr.Instance().BarcodeCoNumber;

                var dbs = new DBSession();

                var sql = "select top 1 b.Barcode FROM Batch b Where " + Condition.MakeStartsWith("b.BarCode", "626" + CoCode) + " order by b.id desc";
                var lastBarcode = dbs.GetSQLList(sql);
                // Takes the four characters ending just before the last one, so a last barcode
                // ending in "00427" yields "0042"; with no prior barcode the counter starts from
                // "0".
                string tmp = lastBarcode.Count == 0 ? "0" : lastBarcode[0].ToString().Substring(lastBarcode[0].ToString().Length - 5, 4);
                dbs.Close();

                // Increments numerically, dropping leading zeros: "0042" becomes "43" and "0"
                // becomes "1"; BarcodeGood then builds the full barcode from the three codes.
                tmp = Convert.ToDouble(tmp) + 1 + "";
                var barcodeGood = new BarcodeGood()
                {
                    CountryCode = "626",
                    CompanyCode = CoCode,
                    GoodCode = tmp
                };
                Barcode = barcodeGood.Barcode;
            }

            return new CBatch() { Good = good, Barcode = Barcode};
        }

        public void Validate()
        {
            if (Good == null)
                throw new CException("کالا نامشخص است");

            if (CalrenorOther.Empty(BatchNo))
                throw new CException("شماره نامشخص است");

            
            // Excluding this batch's own ID lets an existing batch be re-saved without clashing
            // with itself, and trimming both sides makes " B7 " and "B7" count as the same number.
            string sql = "select b.ID from CBatch b";
            sql += " where b.Good.ID = "+ Good.ID.ToString();
            sql += " and b.ID <> " + ID.ToString();
            sql += " and ltrim(rtrim(b.BatchNo)) = :batchNo";
            var dbs = new DBSession();
            bool result = dbs.Session.CreateQuery(sql).SetString("batchNo", BatchNo.Trim()).List().Count > 0;
            dbs.Close();
            if (result)
                    throw new CException("شماره قبلا ثبت شده است");
        }

        /// <summary>
        /// Fills ExpireDate via CalrenorDateTime.M2S only when it is empty and ExpireMDate is set,
        /// so an explicit ExpireDate is never overwritten here.
        /// </summary>
        void updateExpireDate()
        {
            if(CalrenorOther.Empty(ExpireDate) && !CalrenorOther.Empty(ExpireMDate))
            {
                ExpireDate = CalrenorDateTime.M2S(ExpireMDate);
            }
        }

        public override LifecycleVeto OnSave(ISession s)
        {
            // Runs before the base hook so the derived date is part of what is stored.
            updateExpireDate();
            var result= base.OnSave(s);
            (this.Good as CGood).UpdateBarcodes(s);
            return result;
        }

        public override LifecycleVeto OnUpdate(ISession s)
        {
            var result= base.OnUpdate(s);
            (this.Good as CGood).UpdateBarcodes(s);
            return result;
        }

        public override void Save(DBSession xDbs)
        {
            // This overload derives the expiry date but does not call Validate; the parameterless
            // Save validates first.
            updateExpireDate();
            base.Save(xDbs);
        }

        public override void Save()
        {
            Validate();
            base.Save();
        }

        public static IList GetList(IGood good)
        {
            DBSession dbs = new DBSession();
            try
            {
                return dbs.GetList("from CBatch b where b.Good.ID = "
                    + ((good == null) ? 0 : good.ID).ToString() + " order by b.BatchNo");
            }
            finally
            {
                dbs.Close();
            }
        }

        public static IList GetList()
        {
            DBSession dbs = new DBSession();
            var result = dbs.GetList("from CBatch b order by b.BatchNo");
            dbs.Close();
            return result;
        }

        /// <summary>
        /// cnd is a template whose {0} becomes the alias b, and a non-null good adds a Good.ID
        /// filter to it. Returns null when nothing matches and throws a CException when more than
        /// one batch matches.
        /// </summary>
        public static CBatch Get(IGood xGood, string cnd)
        {
            DBSession dbs = new DBSession();
            if(xGood != null)
                cnd = Condition.Merge("{0}.Good.ID=" +  xGood.ID.ToString(), cnd);
            if(!CalrenorOther.Empty(cnd))
                cnd = "Where " + string.Format(cnd, "b");
            IList list = dbs.GetList("select b from CBatch b " + cnd);
            dbs.Close();
            if (list.Count > 1)
                throw new CException("شماره سري ساخت تکراري است");
            if (list.Count == 0)
                return null;
            else
                return (CBatch)list[0];
        }

        public static CBatch GetLastBatch(IGood good)
        {
            DBSession dbs = new DBSession();
            var result = (CBatch)dbs.GetFirstResult("select b from CBatch b where b.Good.ID = " 
                    + good.ID.ToString() + " order by b.ID desc");
            dbs.Close();
            return result;
        }

        public static IList<IGood> GetGoods(string barcode)
        {
            return GetGoods<IGood>(barcode);
        }

        public static IList<T> GetGoods<T>(string barcode) where T : IGood
        {
            // Returns null, not an empty list, for an empty barcode.
            if(CalrenorOther.Empty(barcode))
                return null;
            QueryParam param = new QueryParam();
            param.Select = "{0}.Good";
            param.From = "CBatch {0}";
            // A barcode means the batch ID for goods with HasExpireDate, a null flag counting as
            // 0, and the stored Barcode for all other goods; CCostPriceItem.BarcodeText uses the
            // same rule.
            param.Condition = Condition.MergeOr(
                Condition.Merge("IsNull({0}.Good.HasExpireDate, 0)<>0", Condition.Make("Cast({0}.ID As String)", barcode)),
                Condition.Merge("IsNull({0}.Good.HasExpireDate, 0)=0", Condition.Make("{0}.Barcode", barcode))
            );
            return CPersistable.GetList<T>(param, false);
        }

        public bool Taged { get; set; }
    }
}
