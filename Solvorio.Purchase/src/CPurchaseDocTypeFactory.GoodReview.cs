/*
 * Sets up the purchase-of-goods review: a master grid that totals purchased goods by tree leaf and
 * unit, plus detail grids that total the same purchases by vendor, purchase agent, center, project
 * or place. ConfigGoodReview builds the master and the enabled details. Each of them gets its
 * columns from ConfigGoodReviewColumns and its rows from GetGoodReviewDataAsync. The data method
 * picks its query shape from the detail's Name, so those names must match the strings tested
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Inventory;
using Solvorio.Good;
using Solvorio.Person;

using Solvorio.Resource;

namespace Solvorio.Purchase
{
	public partial class CPurchaseDocTypeFactory : IPurchaseDocTypeFactory
	{
		/// <summary>
		/// Column sets are chosen by view.Name: "Vendor" and "PurchaseAgent" show SubSbCode but not
		/// Code, "Center", "Project" and "Place" show Code, and any other name gets the goods
		/// layout.
		/// </summary>
		public virtual void ConfigGoodReviewColumns(ReviewDataInfo view)
		{
			ReviewColumn[] cols = null;
			if (view.Name.Equals("Vendor") || view.Name.Equals("PurchaseAgent") ||
				view.Name.Equals("Center") || view.Name.Equals("Project") || view.Name.Equals("Place"))
			{
				// Optional columns are built as null entries so the array keeps its order, and
				// they are removed after adding.
				cols = new[]{(!view.Name.Equals("Vendor") && !view.Name.Equals("PurchaseAgent"))? new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100, false, false): null,
					new ReviewColumn("Name", view.Title, typeof(string), 100, true, false),
					(view.Name.Equals("Vendor") || view.Name.Equals("PurchaseAgent"))? new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), null, 90, false, false, true): null,
					new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
					new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Amount", "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)};
			}
			else
			{
				// The goods layout adds Qty and UnitName, and adds Weight only when
				// ShowPurchaseWeight is set; Code depends on the good factory's UseCode.
				cols = new[]{CPurchaseMgr.GoodFactory.UseCode? new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100, false, false): null,
					new ReviewColumn("Name", "عنوان كالا".Translate(), typeof(string), 100, true, false),
					new ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-", 100, false, true, true),
					new ReviewColumn("UnitName", "واحد".Translate(), typeof(string), 70, false, false),
					CPurchaseMgr.ShowPurchaseWeight? new ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0", 100, false, true, true): null,
					new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
					new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Amount", "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)};
			}
			view.Columns.AddRange(cols);
			// Drops the null entries added above; without this step the optional columns would
			// remain as nulls in the list.
			view.ClearNullColumns();
		}

		public virtual ReviewInfo ConfigGoodReview()
		{
			ReviewInfo view = new ReviewInfo{TreeFactory = CPurchaseMgr.GoodFactory};
			// Cache types cover items, invoices, reject invoices and the good node and biz types,
			// which are the entities the master query reads.
			view.Master.CacheTypes = new Type[]{CPurchaseMgr.PurchaseDocTypeFactory.PurchaseDocItemType,
				CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType,
				CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType, CPurchaseMgr.GoodFactory.NodeType, CPurchaseMgr.GoodFactory.BizType};
			view.Master.Name = "Good";

			view.Master.Title = "مرور خريد كالا".Translate();
			ConfigGoodReviewColumns(view.Master);

			view.Master.GetListAsync = GetGoodReviewDataAsync;
			ReviewDataInfo detail = null;

			// The vendor detail is always added; the agent, center, project and place details only
			// appear when their feature flags are on.
			detail = new ReviewDataInfo{Name = "Vendor", Title = CPersonMgr.GetFactory<IVendor>().BizTitle,
				CacheTypes = new Type[]{CPersonMgr.GetFactory<IVendor>().NodeType, CPersonMgr.GetFactory<IVendor>().BizType}};
			ConfigGoodReviewColumns(detail);
			detail.GetListAsync = GetGoodReviewDataAsync;
			view.Details.Add(detail);

			if (CPurchaseMgr.UsePurchaseAgent)
			{
				detail = new ReviewDataInfo{Name = "PurchaseAgent", Title = CPersonMgr.GetFactory<IPurchaseAgent>().BizTitle,
					CacheTypes = new Type[]{CPersonMgr.GetFactory<IPurchaseAgent>().NodeType}};
				ConfigGoodReviewColumns(detail);
				detail.GetListAsync = GetGoodReviewDataAsync;
				view.Details.Add(detail);
			}

			if (CKernelMgr.Instance().UseCenter)
			{
				detail = new ReviewDataInfo{Name = "Center", Title = CKernelMgr.CenterFactory.BizTitle,
					CacheTypes = new Type[]{CKernelMgr.CenterFactory.NodeType}};
				ConfigGoodReviewColumns(detail);
				detail.GetListAsync = GetGoodReviewDataAsync;
				view.Details.Add(detail);
			}

			if (CKernelMgr.Instance().UseProject)
			{
				detail = new ReviewDataInfo{Name = "Project", Title = CKernelMgr.ProjectFactory.BizTitle,
					CacheTypes = new Type[]{CKernelMgr.ProjectFactory.NodeType}};
				ConfigGoodReviewColumns(detail);
				detail.GetListAsync = GetGoodReviewDataAsync;
				view.Details.Add(detail);
			}

			if (CKernelMgr.Instance().UsePlace)
			{
				detail = new ReviewDataInfo{Name = "Place", Title = CKernelMgr.PlaceFactory.BizTitle,
					CacheTypes = new Type[]{CKernelMgr.PlaceFactory.NodeType}};
				ConfigGoodReviewColumns(detail);
				detail.GetListAsync = GetGoodReviewDataAsync;
				view.Details.Add(detail);
			}
			return view;
		}


		/// <summary>
		/// Reads the filters from param, builds one grouped query, and runs it on invoices and, if
		/// withReject is set, on reject invoices. Reject rows are negated and appended, then the
		/// list goes to the master or detail row builder.
		/// </summary>
		public virtual async Task<IList<ReviewRow>> GetGoodReviewDataAsync(Dictionary<string, object> param)
		{
			string nodeCondition = param.CalrenorVal<string>("nodeCnd");
			string docCondition = param.CalrenorVal<string>("docCnd");
			bool withReject = param.CalrenorVal<bool>("withReject");
			bool withTurn = param.CalrenorVal<bool>("withTurn");
			ReviewDataInfo detail = param.CalrenorVal<ReviewDataInfo>("detail");
			
			// A null detail means the master grid, so every flag is false and the goods branch is
			// taken.
			bool dtlIsAgent = detail?.Name.Equals("PurchaseAgent")??false;
			bool dtlIsCenter = detail?.Name.Equals("Center")??false;
			bool dtlIsProject = detail?.Name.Equals("Project")??false;
			bool dtlIsPlace = detail?.Name.Equals("Place")??false;
			bool dtlIsVendor = detail?.Name.Equals("Vendor")??false;
			
			// These four sums are the first columns of a detail row, or columns 4 to 7 of a master
			// row once the goods prefix is added.
			string select = @"
                    Sum(i.PureAmount),
                    Sum(i.DiscountAmount),
                    Sum(i.TaxAmount),
                    Sum(i.TollAmount)";
			// {0} stays as the document placeholder in the query text, so the same QueryParam can
			// be run for both invoice types.
			string join = @"join {0}.Items i join {0}.GenericDoc gd join i.Good god";
			string group = "";
			string order = "";
			if (dtlIsVendor)
			{
				select += ", a.Name, a.Code, a.ID, a.SubSb.Code";
				join += " join {0}." + detail.Name + " a";
				// Grouping also includes {0}.ID, so a detail row is per document and entity rather
				// than one total per entity.
				group = "{0}.ID, a.Name, a.Code, a.ID, a.SubSb.Code";
				order = "a.Name";
			}
			else if (dtlIsAgent)
			{
				select += ", a.Name, a.Code, a.ID, a.SubSb.Code";
				join += " join {0}." + detail.Name + " a";
				group = "{0}.ID, a.Name, a.Code, a.ID, a.SubSb.Code";
				order = "a.Name";
			}
			else if (dtlIsCenter || dtlIsProject || dtlIsPlace)
			{
				select += ", a.Name, a.Code, a.ID";
				join += " join {0}." + detail.Name + " a";
				group = "{0}.ID, a.Name, a.Code, a.ID";
				order = "a.Code, a.Name";
			}
			else
			{
				// Master row layout: 0 path, 1 unit name, 2 weight (Weight×Qty), 3 qty, then the
				// four sums at 4 to 7.
				select = "leaf.Path, u.Name, sum(god.Weight*i.Qty), sum(i.Qty), " + select;
				join += " join god.Unit u";
				group = "leaf.Path, u.Name";
				order = "leaf.Path";
			}
			
			// The tree condition is applied in SQL only for details; the master filters nodes
			// afterwards through GetTreeListForUser. Leaf is tied to the item's good by
			// "leaf.BizRef.ID = god", and "{0}.GenericDoc" is rewritten to the joined alias gd.
			string cond = Condition.Merge(
				nodeCondition.Empty() || detail == null? "": CTree.GetTreeCondition(
					CPurchaseMgr.GoodFactory.NodeType, ETreePart.Node, "leaf", nodeCondition),
				((CAbstractPurchaseDoc)Activator.CreateInstance(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType)).GetUserCondition("{0}"),
				"leaf.BizRef.ID = god", docCondition).Replace("{0}.GenericDoc", "gd");
			// Leaf is added as a separate entity in Join, so it is linked only by the condition
			// above.
			QueryParam qp = new QueryParam
			{
				Select = select,
				Join = $"{join}, {CPurchaseMgr.GoodFactory.LeafType} leaf",
				Condition = $@"{cond}
                Group by {group}
                Order By {order}"
			};
			IList<object[]> summary = await CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType.GetListAsync<object[]>(
				qp, false);
			if (withReject)
			{
				IList<object[]> rejSummary = await CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType.GetListAsync<object[]>(
					qp, false);
				// Only the numeric columns are negated: 0 to 3 for details, 2 to 7 for the master.
				// For example, a returned qty of 5 becomes -5.
				int startInd = (dtlIsVendor || dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace)? 0: 2;
				int endInd = (dtlIsVendor || dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace)? 3: 7;
				foreach (object[] row in rejSummary)
				{
					for (int i = startInd; i <= endInd; i++)
						row[i] = ((-1)*Convert.ToDouble(row[i]));
					summary.Add(row);
				}
			}

			if (dtlIsVendor || dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace)
				return ListForGoodReviewVendorAgentCenterProjectPlaceDetail(summary);
			else
			{
				// When the vendor factory uses codes, nodes are ordered by trimmed code, otherwise
				// by name; a null nodeCondition still yields just the Order By clause.
				nodeCondition = nodeCondition + " Order By " + ((CPersonMgr.GetFactory<IVendor>().UseCode)? "ltrim({0}.Code)": "{0}.Name");
				IList<IGoodNode> nodes = new List<IGoodNode>(CPurchaseMgr.GoodFactory.GetTreeListForUser(null, nodeCondition));
				return ListForGoodReviewMaster(nodes, summary, withTurn);
			}
		}
	}
}
