/*
 * Builds the sales-by-good review: a master list keyed by goods, plus detail lists by customer,
 * sale agent and place, each with its own column layout. ConfigGoodReview creates the master and
 * detail views. It calls ConfigGoodReviewColumns on each one after its Name and Title are set, and
 * points every view at GetGoodReviewDataAsync. That method reads the requested detail from its
 * parameter dictionary and builds a grouped query over invoice items. It can add reject invoices
 * with negated sums, then hands the raw rows to a detail converter or a tree-based converter.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.Sale
{
	public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
	{
		/// <summary>
		/// Picks the column set from view.Name, so Name must be set before the call; for detail
		/// views Title must be set too, since it becomes the Name column header. Optional columns
		/// are written as null entries and removed by ClearNullColumns once added.
		/// </summary>
		public virtual void ConfigGoodReviewColumns(ReviewDataInfo view)
		{
			ReviewColumn[] columns = null;
			if (view.Name.Equals("Customer") || view.Name.Equals("SaleAgent") || view.Name.Equals("Place"))
			{
				// Within this branch the Code column survives only for Place, while SubSbCode
				// appears only for Customer and SaleAgent.
				columns = (new ReviewColumn[] {
					!view.Name.Equals("Customer") && !view.Name.Equals("SaleAgent") ? new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100, false, false) : null,
					new ReviewColumn("Name", view.Title, typeof(string), 100, true, false),
					view.Name.Equals("Customer") || view.Name.Equals("SaleAgent") ? new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), (string)null, 90, false, false, true) : null,
					new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(),  typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
					(CMarketMgr.HasGoldPattern) ? new ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true) : null,
					(CMarketMgr.HasGoldPattern) ? new ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true) : null,
					new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Tax", "ماليات و عوارض".Translate(),  typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Amount", "جمع".Translate(),  typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)
				});
			}
			else
			{
				// Any other name, such as the master's "Good", gets the per-good layout with
				// quantity, unit and optional weight.
				columns = (new ReviewColumn[] {
					CSaleMgr.GoodFactory.UseCode ? new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100, false, false) : null,
					new ReviewColumn("Name", "عنوان كالا".Translate(), typeof(string), 100, true, false),
					new ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-", 100,  false, true, true),
					new ReviewColumn("UnitName", "واحد".Translate(), typeof(string), 70, false, false),
					CSaleMgr.ShowSaleWeight ? new ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0", 100, false, true, true) : null,
					(CMarketMgr.HasGoldPattern) ? new ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true) : null,
					(CMarketMgr.HasGoldPattern) ? new ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true) : null,
					new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(),  typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
					new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 100, false, true, true),
					new ReviewColumn("Amount", "جمع".Translate(),  typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)
				});
			}
			view.Columns.AddRange(columns);
			view.ClearNullColumns();
		}

		public virtual ReviewInfo ConfigGoodReview()
		{
			ReviewDataInfo reviewData = null;
			ReviewInfo info = new ReviewInfo()
			{
				TreeFactory = CSaleMgr.GoodFactory
			};

			info.Master.CacheTypes = new Type[] { CSaleMgr.SaleDocTypeFactory.SaleDocItemType, 
				CSaleMgr.SaleDocTypeFactory.InvoiceType, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType,
				CSaleMgr.GoodFactory.NodeType, CSaleMgr.GoodFactory.BizType };
			// Name "Good" is set before ConfigGoodReviewColumns so the master takes the per-good
			// branch.
			info.Master.Name = "Good";
			info.Master.Title = "مرور فروش كالا".Translate();
			ConfigGoodReviewColumns(info.Master);
			info.Master.GetListAsync = new GetReviewDataDelegateAsync(GetGoodReviewDataAsync);

			// The Customer detail is always added; SaleAgent and Place follow only when their
			// features are enabled, giving the Details order Customer, SaleAgent, Place.
			reviewData = new ReviewDataInfo()
			{
				Name = "Customer",
				Title = CPersonMgr.GetFactory<ICustomer>().BizTitle,
				CacheTypes = new Type[] { CPersonMgr.GetFactory<ICustomer>().NodeType, CPersonMgr.GetFactory<ICustomer>().BizType }
			};
			ConfigGoodReviewColumns(reviewData);
			reviewData.GetListAsync = new GetReviewDataDelegateAsync(GetGoodReviewDataAsync);
			info.Details.Add(reviewData);

			if (CSaleMgr.UseSaleAgent)
			{
				reviewData = new ReviewDataInfo()
				{
					Name = "SaleAgent",
					Title = CPersonMgr.GetFactory<ISaleAgent>().BizTitle,
					CacheTypes = new Type[] { CPersonMgr.GetFactory<ISaleAgent>().NodeType }
				};
				ConfigGoodReviewColumns(reviewData);
				reviewData.GetListAsync = new GetReviewDataDelegateAsync(GetGoodReviewDataAsync);
				info.Details.Add(reviewData);
			}

			if (CKernelMgr.Instance().UsePlace)
			{
				reviewData = new ReviewDataInfo()
				{
					Name = "Place",
					Title = CKernelMgr.PlaceFactory.BizTitle,
					CacheTypes = new Type[] { CKernelMgr.PlaceFactory.NodeType }
				};
				ConfigGoodReviewColumns(reviewData);
				reviewData.GetListAsync = new GetReviewDataDelegateAsync(GetGoodReviewDataAsync);
				info.Details.Add(reviewData);
			}

			return info;
		}

		public virtual async Task<IList<ReviewRow>> GetGoodReviewDataAsync(Dictionary<string, object> param)
		{
			string nodeCondition = param.CalrenorVal<string>("nodeCnd");
			string docCondition = param.CalrenorVal<string>("docCnd");
			bool withReject = param.CalrenorVal<bool>("withReject");
			bool withTurn = param.CalrenorVal<bool>("withTurn");
			ReviewDataInfo detail = param.CalrenorVal<ReviewDataInfo>("detail");
			// A null detail means the master per-good query; detail names are compared as exact
			// strings.
			bool dtlIsAgent = detail?.Name.Equals("SaleAgent") ?? false;
			bool dtlIsCustomer = detail?.Name.Equals("Customer") ?? false;
			bool dtlIsPlace = detail?.Name.Equals("Place") ?? false;

			// These four sums come first in every detail row; the branches below append to them
			// or, for the master, put columns in front.
			string select = @"
                    Sum(i.PureAmount),
                    Sum(i.DiscountAmount),
                    Sum(i.TaxAmount),
                    Sum(i.TollAmount)";

			string join = "join {0}.Items i join {0}.GenericDoc gd join i.Good god";
			string groupBy = "";
			string orderBy = "";

			if (dtlIsCustomer)
			{
				// Detail rows come out as [pure, discount, tax, toll, Name, Code, ID, SubSb.Code].
				// Grouping also by {0}.ID yields one row per document and party, not one per
				// party.
				select += ", a.Name, a.Code, a.ID, a.SubSb.Code";
				join += " join {0}.Customer a";
				groupBy = "{0}.ID, a.Name, a.Code, a.ID, a.SubSb.Code";
				orderBy = "a.Name";
			}
			else if (dtlIsAgent)
			{
				select += ", a.Name, a.Code, a.ID, a.SubSb.Code";
				join += " join {0}.Agent a";
				groupBy = "{0}.ID, a.Name, a.Code, a.ID, a.SubSb.Code";
				orderBy = "a.Name";
			}
			else if (dtlIsPlace)
			{
				// Place rows have no SubSb column: [pure, discount, tax, toll, Name, Code, ID].
				select += ", a.Name, a.Code, a.ID";
				join += " join {0}.Place a";
				groupBy = "{0}.ID, a.Name, a.Code, a.ID";
				orderBy = "a.Code, a.Name";
			}
			else
			{
				// Master rows become [Path, unit name, weight total, qty total, pure, discount,
				// tax, toll], where weight is the good's weight times the line quantity.
				select = @"leaf.Path, u.Name, sum(god.Weight*i.Qty), sum(i.Qty), " + select;
				join += " join god.Unit u";
				groupBy = "leaf.Path, u.Name";
				orderBy = "leaf.Path";
			}
			if (CMarketMgr.HasGoldPattern)
			{
				// Gold sums go after all other columns, for example at indexes 8 and 9 in the
				// master layout.
				select += ", Sum(i.MakingAmount) as MakingAmount,Sum(i.BenefitAmount) as BenefitAmount";
			}

			string condition = null;
			// The good-tree filter goes into the query only for detail lists; the master applies
			// nodeCondition when it fetches the tree list further down.
			if (!nodeCondition.Empty() && detail != null)
			{
				condition = CTree.GetTreeCondition(CSaleMgr.GoodFactory.NodeType, Common.ETreePart.LeafBizRef,
					"leaf", nodeCondition);
			}
			// Links the cross-joined leaf entity to the line's good.
			condition = Condition.Merge(condition, $"leaf.BizRef.ID = god");
			// A throwaway instance of the invoice type is built through its parameterless
			// constructor just to get its user condition, with {0} left as the placeholder.
			condition = Condition.Merge(condition,
				((CAbstractSaleDoc)CSaleMgr.SaleDocTypeFactory.InvoiceType.GetConstructor(Type.EmptyTypes).Invoke(null)).GetUserCondition("{0}"));
			if (!docCondition.Empty())
			{
				// The caller's document condition is placed ahead of the built one.
				condition = Condition.Merge(docCondition, condition);
			}
			// The join already aliases {0}.GenericDoc as gd, so conditions naming that path are
			// rewritten to use the alias.
			condition = condition.Replace("{0}.GenericDoc", "gd");

			// Group by and Order by are appended to the condition text, and the leaf entity is
			// added to the join list after a comma.
			QueryParam qp = new QueryParam()
			{
				Select = select,
				Join = $"{join}, {CSaleMgr.GoodFactory.LeafType} leaf",
				Condition = condition + @"
                Group by " + groupBy + @"
                Order By " + orderBy
			};
			var list = await CSaleMgr.SaleDocTypeFactory.InvoiceType.GetListAsync<object[]>(qp, false);

			if (withReject)
			{
				// Reject invoices run with the same query, so their rows share the layout and are
				// appended after the invoice rows.
				foreach (var x in await CSaleMgr.SaleDocTypeFactory.RejectInvoiceType.GetListAsync<object[]>(qp, false))
				{
					// Negates the summed amounts: indexes 0-3 for detail rows, and 2-7 (weight,
					// qty and the four sums) for master rows. Gold columns beyond these keep their
					// sign.
					int ii = dtlIsCustomer || dtlIsAgent || dtlIsPlace ? 0 : 2;
					int n = dtlIsCustomer || dtlIsAgent || dtlIsPlace ? 3 : 7;
					for (int i = ii; i <= n; i++)
					{
						x[i] = -1 * Convert.ToDouble(x[i]);
					}
					list.Add(x);
				}
			}

			if (dtlIsCustomer || dtlIsAgent || dtlIsPlace)
			{
				return ListForGoodReviewCustomerAgentPlaceDetail(list);
			}

			// For the master, node filtering and ordering come from the good tree itself. The
			// ordering uses the customer factory's UseCode setting to choose between trimmed code
			// and name, and a null nodeCondition leaves only the Order By clause.
			string pureNodeCnd = nodeCondition;
			pureNodeCnd += " Order By " +
				(CPersonMgr.GetFactory<ICustomer>().UseCode ? "ltrim({0}.Code)" : "{0}.Name");
			IList<IGoodNode> list1 = new List<IGoodNode>(CSaleMgr.GoodFactory.GetTreeListForUser(null, pureNodeCnd, null, true));
			return ConvertToReviewRow(list1, list, withTurn);
		}
	}
}
