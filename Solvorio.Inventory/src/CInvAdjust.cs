/*
 * Runs a stock-taking cycle for one stock. New checks the preconditions, takes a snapshot of
 * system quantities through GetSupplyItems and marks the stock as in adjustment. The items then go
 * through up to three counting rounds, which Status tracks. EndAdjust turns each item's difference
 * into a goods-in or goods-out document and releases the stock. DoBack steps one round back, or
 * from the first round deletes the adjustment and releases the stock. The stock's InAdjust flag is
 * the shared state that stops a second adjustment from starting on the same stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Common;
using NHibernate;

namespace Solvorio.Inventory
{
	public class CInvAdjust : CPersistable
	{
		private CStock stock;
		private string date;
		private EInvAdjustStatus status;
		private string comments;
		private ISet<CInvAdjustItem> items;

		/// <summary>
		/// The checks run in this order before anything is saved: a stock is given, both adjustment
		/// document kinds are configured, the stock is not already in adjustment, the date is
		/// inside the current fiscal year, the date is strictly after the stock's last pricing
		/// date, and ExistDraftInvDoc reports nothing for the date. Dates are compared as strings,
		/// so the checks rely on the text format sorting in date order.
		/// </summary>
		public static CInvAdjust New(CStock xStock, string xDate, string xComments)
		{
			if (xStock == null)
				throw new CException("انبار جاري نامشخص است");
			if (CInventoryMgr.Instance().AdjustGoodInKind == null)
				throw new CException("نوع رسيد انبار گرداني در پارامترهاي سيستم تعيين نشده است");
			if (CInventoryMgr.Instance().AdjustGoodOutKind == null)
				throw new CException("نوع حواله انبار گرداني در پارامترهاي سيستم تعيين نشده است");
			if (xStock.InAdjust)
				throw new CException("انبار جاري در حال انبار گرداني است");
			if (xDate.CompareTo(CKernelMgr.Instance().CurrentYear.StartDate) < 0 ||
				xDate.CompareTo(CKernelMgr.Instance().CurrentYear.EndDate) > 0)
				throw new CException("تاريخ محاسبه موجودي بايد در محدوده سال مالي جاري باشد");
			if (xDate.CompareTo(CInvPricing.GetLastPricingDate(xStock)) <= 0)
				throw new CException("محاسبه موجودي بايد بعد از تاريخ قيمت گذاري انبار صورت گيرد");
			if (xStock.ExistDraftInvDoc(xDate))
				throw new CException("ابتدا بايد رسيد ها و حواله هاي قبل از تاريخ مورد نظر به تاييد برسند");
			
			CInvAdjust invAdjust = new CInvAdjust();
			invAdjust.Stock = xStock;
			invAdjust.Date = xDate;
			invAdjust.Comments = xComments;
			invAdjust.Status = EInvAdjustStatus.Counting1;
			invAdjust.Items = new BindingSet<CInvAdjustItem>();
			// The items start from the system quantities with no lower date bound. The true flag
			// makes a negative balance anywhere stop the adjustment with an exception.
			foreach (CInvAdjustItem rec in GetSupplyItems(xStock,null,xDate, true))
				invAdjust.AddItem(rec);

			// The stock flag and the new adjustment are saved in one session and committed
			// together. CurrentStock is updated only after the commit succeeds.
			DBSession dbs = new DBSession(false, true);
			xStock.InAdjust = true;
			xStock.AdjustDate = xDate;
			xStock.Save(dbs);
			invAdjust.Save(dbs);
			dbs.Commit();
			CInventoryMgr.Instance().CurrentStock = xStock;
			return invAdjust;
		}

		/// <summary>
		/// Builds one item per good, or per good and batch, holding the quantity remaining at
		/// xEndDate. Goods come from the stock's good list plus any good that has turnover rows but
		/// is missing from that list, so every turnover group has a matching good in the outer
		/// join.
		/// </summary>
		public static BindingSet<CInvAdjustItem> GetSupplyItems(CStock xStock, string xStartDate, string xEndDate, bool xThrowNegSupply)
		{
			var useBatch = CGoodMgr.Instance().UseBatch;
			IList<CGoodTurn> goodTurns;
			IList<IGood> goods;
			List<int> goodIdsTurns;

			if (xThrowNegSupply)
			{
				// Combines the request flags and the actual in/out document type flags into one
				// mask for GetCtrlGoodTurn. Every row it returns is listed in the exception with
				// its good, document number, stock and date, one per line.
				var gdStatus = (int)EInvDocType.GoodInReq | (int)EInvDocType.GoodOutReq /*درخواست خريد و درخواست مصرف*/|
					(int)EInvDocType.GoodIn | (int)EInvDocType.GoodOut;
				var negativeSupplyForGood = CInventoryMgr.Instance().GetCtrlGoodTurn(xStartDate, xEndDate, gdStatus,
					xStock, null, false, useBatch);

				if (negativeSupplyForGood.Any())
				{
					throw new CException($"موجودي كالاهاي زير منفي شده است{Environment.NewLine}" +
						string.Join(",", negativeSupplyForGood.Select(i => i.GoodCodeName +
						                                                   " در مستند شماره " + i.DocNo +
						                                                   " انبار " + xStock.Name + " مورخ " + i.DocDate + Environment.NewLine)));
				}
			}
			goodTurns = CInventoryMgr.Instance().GetGoodSupplyList(null, xStartDate, xEndDate, xStock,
				0, 0,
				null, true, false, false, useBatch, false, "");
			BindingSet<CInvAdjustItem> items = new BindingSet<CInvAdjustItem>();
			goods = CInventoryMgr.Instance().GetGoods(xStock);
			goodIdsTurns = goodTurns.Select(i => i.GoodID).Distinct().Except(goods.Select(i => i.ID)).ToList();
			if (goodIdsTurns.Count > 0)
			{
				goods = goods.Union(CPersistable.GetList<IGood>(Condition.MakeInNumeric("{0}.ID", goodIdsTurns)))
					.ToList();
			}
			// برای کالاهای با بچ
			// برای هر کالا به تفکیک بچ مانده های بدست آمده را اضافه میکنیم
			Dictionary<int, List<CBatch>> batches = null;
			// Batches are loaded for all goods at once, grouped by good and ordered by ID, so
			// LastOrDefault below picks the batch with the highest ID.
			if (useBatch)
			{		
				var items2 = CPersistable.GetList<CBatch>();
				batches = items2.GroupBy(i => i.GoodID)
					.ToDictionary(i=>i.Key, i=>
						i.OrderBy(ii=>ii.ID).ToList());
			}

			// براي كالاهاي بدون بچ
			// اگر کالایی در موجودی  نبود،ولی در مانده های سمت چپ بود ، یالئ رکورد با مانده صفر ایجاد شود
			// در غیر این صورت یک رکورد با مانده به حتساب جمع مانده های بدست امده اضافه میشود
			items = new BindingSet<CInvAdjustItem>(goods.FullOuterJoin(goodTurns.GroupBy(i => i.GoodID), o => o.ID, i => i.Key,
				(good, turnByGood, k) =>
				{
					List<CBatch> goodBatches = null;
					batches?.TryGetValue(good.ID, out goodBatches);
					if (useBatch && good.HasBatch)
					{
						// A batched good with no positive remaining row gives one zero-quantity
						// item on its latest batch, or no item at all if it has no batches. That
						// null is dropped by the Where before SelectMany.
						if (turnByGood == null || !turnByGood.Where(i => i.Remain > 0).Any())
						{
							return goodBatches?.Any() != true ?
								null : 
								new List<CInvAdjustItem> { new CInvAdjustItem(good, 0, goodBatches?.LastOrDefault(), 0) };
						}

						// Otherwise there is one item per turnover row with a positive remainder,
						// rounded to 4 places. For example, rows for batch 7 with 3 and batch 9
						// with 0 give a single item of 3 on batch 7.
						return turnByGood.Where(i => i.Remain > 0)
							.Select(i =>
								new CInvAdjustItem(good, Math.Round(i.Remain, 4),
									goodBatches?.FirstOrDefault(ii => ii.ID == i.BatchID), 0)).ToList();
					}

					// Goods without batches, or any good when batches are off, get one item with
					// the summed remainder (for example 2.5 + 1.25 = 3.75), or 0 when the good has
					// no turnover rows.
					return new List<CInvAdjustItem>
					{
						new CInvAdjustItem(good,
							Math.Round(turnByGood?.Sum(i => i.Remain) ?? 0, 4),
							null, 0)
					};
				}).Where(i => i != null).SelectMany(i => i).ToList());
			return items;
		}

		/// <summary>
		/// The counts start at -1, the same value DoBack writes when it undoes a round, which marks
		/// a count that has not been entered yet.
		/// </summary>
		public void AddItem(IGood xGood, double xSystemCount, CBatch xBatch)
		{
			CInvAdjustItem item = NewItem();
			item.Good = xGood;
			item.SystemCount = xSystemCount;
			item.Batch = xBatch;
			item.Counting1 = -1;
			item.Counting2 = -1;
			item.Counting3 = -1;
			Items.Add(item);
		}

		#region Property
		public CStock Stock
		{
			get { return this.stock; }
			set
			{
				if (stock == value)
					return;
				this.stock = value;
			}
		}

		public string Date
		{
			get { return this.date; }
			set
			{
				if (date == value)
					return;
				this.date = value;
			}
		}

		public EInvAdjustStatus Status
		{
			get { return this.status; }
			set
			{
				if (status == value)
					return;
				this.status = value;
			}
		}

		/// <summary>
		/// Gives the Persian display text for each status; any other value returns null.
		/// </summary>
		public String StatusText
		{
			get
			{
				switch (this.Status)
				{
					case EInvAdjustStatus.Counting1:
						return "شمارش اول";
					case EInvAdjustStatus.Counting2:
						return "شمارش دوم";
					case EInvAdjustStatus.Counting3:
						return "شمارش سوم";
					case EInvAdjustStatus.Done:
						return "پايان";
				}
				return null;

			}
		}

		public String Comments
		{
			get { return this.comments; }
			set
			{
				if (comments == value)
					return;
				this.comments = value;
			}
		}

		public ISet<CInvAdjustItem> Items
		{
			get { return this.items; }
			set
			{
				if (items == value)
					return;
				this.items = value;
			}
		}
		#endregion

		#region  Method 
		public CInvAdjustItem NewItem()
		{
			CInvAdjustItem item = new CInvAdjustItem();
			item.InvAdjust = this;
			return item;
		}

		/// <summary>
		/// xLevel 2 returns only items whose first count differs from the system count. xLevel 3
		/// returns only those that also differ between the first and second counts, so each later
		/// round re-counts only the items still in dispute; other levels add no filter. Each item
		/// gets its ParentGood from the good leaf type joined in the query, and rows are sorted by
		/// parent code and then good code, with leading spaces removed.
		/// </summary>
		public IList<CInvAdjustItem> GetItems(int xLevel, bool xNonZeroOnly)
		{
			String str = "a.InvAdjust.ID = " + ID;
			if (xNonZeroOnly)
				str += " and a.SystemCount != 0";
			if (xLevel == 2)
				str += " and a.SystemCount != a.Counting1";
			else if (xLevel == 3)
				str += " and a.SystemCount != a.Counting1 and a.Counting1 != a.Counting2";
			DBSession dbs = new DBSession(false, true);
			var lst = dbs.GetList<object[]>("Select a, l From CInvAdjustItem a, "+ CInventoryMgr.GoodFactory.LeafType?.ToString()+ " l where a.Good.ID=l.BizRef.ID And " +
				str + " order by ltrim(l.Parent.Code), ltrim(a.Good.Code)")
				.Select(i =>
				{
					(i[0] as CInvAdjustItem).ParentGood = (i[1] as IGoodLeaf).Parent;
					return i[0] as CInvAdjustItem;
				}).ToList();
			
			dbs.Close();
			return lst;
		}

		/// <summary>
		/// Also sets the back reference, so items built elsewhere (as in New) belong to this
		/// adjustment.
		/// </summary>
		public void AddItem(CInvAdjustItem xItem)
		{
			Items.Add(xItem);
			xItem.InvAdjust = this;
		}


		/// <summary>
		/// Validates every item for the given counting level without saving anything.
		/// </summary>
		public void CheckAdjusts4Edit(int xLevel)
		{
			foreach (CInvAdjustItem i in Items)
				i.Validate(xLevel);
		}


		/// <summary>
		/// Negative differences beyond Epsilon go to the goods-out document and positive ones to
		/// the goods-in document. Both documents use the adjustment date and the configured
		/// adjustment kinds. Differences within Epsilon produce no row.
		/// </summary>
		public void EndAdjust()    //انبار گردانی یا میزان کردن موجودی
		{
			foreach (CInvAdjustItem i in Items)
				i.Validate();

			CInvDoc invDoc1 = CInvDoc.New(EInvDocType.GoodIn, Stock, Date, false);
			CInvDoc invDoc2 = CInvDoc.New(EInvDocType.GoodOut, Stock, Date, false);
			invDoc1.InvDocKind = CInventoryMgr.Instance().AdjustGoodInKind;
			invDoc2.InvDocKind = CInventoryMgr.Instance().AdjustGoodOutKind;
			invDoc1.Comments = "رسيد اصلاحي انبارگرداني";
			invDoc2.Comments = "حواله اصلاحي انبارگرداني";

			foreach (CInvAdjustItem invAdjustItem in Items) {
				if (invAdjustItem.Difference < -CKernelMgr.Epsilon) {
					CInvDocItem newInvDocItem = invDoc2.NewItem();
					newInvDocItem.Good = invAdjustItem.Good;
					// Qty is the absolute difference; for example, a Difference of -2.5 becomes an
					// out row of 2.5. InputQty and PackCount copy it.
					newInvDocItem.Qty = Math.Abs(invAdjustItem.Difference);
					newInvDocItem.InputQty = newInvDocItem.Qty;
					newInvDocItem.PackCount = newInvDocItem.Qty;
					newInvDocItem.Unit = newInvDocItem.Good.Unit;
					newInvDocItem.Batch = invAdjustItem.Batch;
					invDoc2.Items.Add(newInvDocItem);
				} else if (invAdjustItem.Difference > CKernelMgr.Epsilon) {
					CInvDocItem newInvDocItem = invDoc1.NewItem();
					newInvDocItem.Good = invAdjustItem.Good;
					newInvDocItem.Qty = Math.Abs(invAdjustItem.Difference);
					newInvDocItem.InputQty = newInvDocItem.Qty;
					newInvDocItem.PackCount = newInvDocItem.Qty;
					newInvDocItem.Unit = newInvDocItem.Good.Unit;
					newInvDocItem.Batch = invAdjustItem.Batch;
					invDoc1.Items.Add(newInvDocItem);
				}
			}
			// Both documents are validated before either is confirmed or saved, so a failed check
			// on the goods-out document stops before the goods-in document is written. Empty
			// documents are skipped. The Done status and the stock release are committed in the
			// same session as the documents.
			DBSession dbs = null;
			try
			{
				dbs = new DBSession(false, true);
				if (invDoc1.Items.Count > 0)
					invDoc1.ValidateQty(dbs, true, true);
				if (invDoc2.Items.Count > 0)
					invDoc2.ValidateQty(dbs, true, true);
				if (invDoc1.Items.Count > 0)
				{
					invDoc1.UpToQtyConfirm(dbs);
					invDoc1.Save(dbs);
				}
				if (invDoc2.Items.Count > 0)
				{
					invDoc2.UpToQtyConfirm(dbs);
					invDoc2.Save(dbs);
				}
				Status = EInvAdjustStatus.Done;
				dbs.Session.SaveOrUpdate(this);
				CStock stock = this.Stock;
				stock.InAdjust = false;
				stock.Save(dbs);
				dbs.Commit();
				CInventoryMgr.Instance().CurrentStock = stock;
			}
			catch (Exception ex)
			{
				// On any failure the open session is closed without a commit and the exception is
				// thrown again.
				if (dbs != null && dbs.Session.IsOpen)
					dbs.Close();
				throw ex;
			}
		}
		#endregion

		#region Serve
		public override void OnGetX(ISession dbs)
		{
			base.OnGetX(dbs);
			// Reading Items.Count touches the item collection while the session is available; the
			// value itself is not used.
			int count = Items.Count;
		}

		public static void DoBack(CInvAdjust xCurrentInvAdjust, CInvAdjust xNextLastInvAdjust)
		{
			// Null or finished adjustments are left as they are.
			if (xCurrentInvAdjust == null || xCurrentInvAdjust.Status == EInvAdjustStatus.Done)
				return;

			switch (xCurrentInvAdjust.Status)
			{
				// From the first round the whole adjustment is deleted and the stock is released.
				// AdjustDate falls back to xNextLastInvAdjust's date, or to an empty string when
				// there is none. This case returns before the Save at the end.
				case EInvAdjustStatus.Counting1:
					DBSession dbs = new DBSession(false, true);
					CStock stock = xCurrentInvAdjust.Stock;
					xCurrentInvAdjust.Delete(dbs);
					stock.InAdjust = false;
					stock.AdjustDate = xNextLastInvAdjust == null ? "" : xNextLastInvAdjust.Date;
					stock.Save(dbs);
					dbs.Commit();
					CInventoryMgr.Instance().CurrentStock = stock;
					return;
				// Later rounds reset that round's counts to -1 and step the status back one round;
				// the adjustment is then saved below.
				case EInvAdjustStatus.Counting2:
					foreach (CInvAdjustItem i in xCurrentInvAdjust.Items)
						i.Counting2 = -1;
					xCurrentInvAdjust.Status = EInvAdjustStatus.Counting1;
					break;
				case EInvAdjustStatus.Counting3:
					foreach (CInvAdjustItem i in xCurrentInvAdjust.Items)
						i.Counting3 = -1;
					xCurrentInvAdjust.Status = EInvAdjustStatus.Counting2;
					break;
			}
			xCurrentInvAdjust.Save();
		}
		#endregion
	}
}
