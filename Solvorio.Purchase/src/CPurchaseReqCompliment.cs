/*
 * Models a purchase-request amendment document built on the inventory request base, and lets it
 * create an inventory outgoing request that copies its goods and links back to it through RefDoc.
 * Whether that is allowed, and the status reported for it, both come from database queries for
 * generic documents that reference this one, so they are read fresh on every access. A static
 * query lists these documents as proxies for a stock and a date range, and works out the same
 * status in SQL as a text label.
 */
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Inventory;
using Solvorio.AccessControl;
using Solvorio.Treasury;
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Util;
using System.Threading.Tasks;
using NHibernate.Transform;

namespace Solvorio.Purchase 
{
	public class CPurchaseReqCompliment : CInvReqBase
	{
		public static string LOG_SYSTEM { get { return "PURCHASE"; } }
		public override string LogSystem { get { return LOG_SYSTEM; } }

		public virtual string LatinDocTypeTitle
		{
			get { return DocTypeTitle; }
		}

		/// <summary>
		/// Expression-bodied, so the title is translated again on each read and follows whatever
		/// language is current at that moment.
		/// </summary>
		public static string DOC_TYPE_TITLE => "تعديل درخواست خريد کالا".Translate();
		public override string DocTypeTitle => DOC_TYPE_TITLE;

        /// <summary>
        /// The translated document title fills the {0} slot of the translated list-title template.
        /// </summary>
        public static string PLURAL_DOC_TYPE_TITLE => "فهرست {0}".Translate(DOC_TYPE_TITLE);
        public virtual string PluralDocTypeTitle
        {
            get { return PLURAL_DOC_TYPE_TITLE; }
        }

        public static string DOC_TYPE { get { return "PurchaseReqCompliment"; } }
		public override string DocType { get { return DOC_TYPE; } }

		public bool IsClosed { get; set; }

		/// <summary>
		/// Both conditions must hold, so once any outgoing request refers back to this document, a
		/// second one cannot be generated.
		/// </summary>
		public bool CanGenerateInvReqOut => UserAllowEditConfirmed() && !InvReqOutChildExist;

		/// <summary>
		/// Runs an existence query against CInvReqOut on every read, matching rows whose generic
		/// document's RefDoc equals this document's ID.
		/// </summary>
		public bool InvReqOutChildExist =>
			CPersistable.Exist<CInvReqOut>(Condition
				.Merge(Condition.MakeNumeric("{0}.GenericDoc.RefDoc", ID)));

		/// <summary>
		/// Status codes come from SQL: open with no child document gives 1, any child gives 2, and
		/// closed with no child falls through to 4. The left join to childRef finds generic
		/// documents whose RefDoc is this document's generic document. Limit 1 keeps a single row
		/// when several children exist. The integers must match the enum's values for the cast to
		/// be meaningful.
		/// </summary>
		public EPurchaseReqComplimentStatus PurchaseReqComplimentStatus =>
			(EPurchaseReqComplimentStatus)CPersistable.Get<int, CPurchaseReqCompliment>(new QueryParam
			{
				Select = @"(case 
                                 When ({0}.IsClosed = 0 And IsNull(childRef.ID, 0) = 0) Then 1
                                 When (IsNull(childRef.ID, 0) != 0) Then 2
                                 When (IsNull(childRef.ID, 0) = 0 Or {0}.IsClosed = 1) Then 4
                                 Else 1
                                End) as PurchaseReqComplimentStatus",
				Join = @"join {0}.GenericDoc gd 
                             left join gd.RefDoc rd
                             left join CGenericDoc childRef On childRef.RefDoc.ID = gd.ID",
				Condition = $"{{0}} = {ID}",
				Limit = 1
			});
		/// <summary>
		/// Turns the status code into the matching enum member's description text.
		/// </summary>
		public string PurchaseReqComplimentStatusTitle =>
			PurchaseReqComplimentStatus.GetEnumDescription<EPurchaseReqComplimentStatus>();

        public CInvReqBase GenerateInvReqOut()
        {
            // Returns null instead of throwing when generation is not allowed, so callers must
            // check the result.
            if (!CanGenerateInvReqOut)
                return null;

            // The new request is created for the same stock, and this method does not save it; the
            // caller receives it unsaved.
            var invReqOut = CInvReqBase.New(
                                CInventoryMgr.InvDocTypeFactory.InvReqOutType,
                                Stock);
            CGoodMgr.CopyGoodDoc(this, invReqOut, false, true, true, true);
            invReqOut.DocDate = CalrenorDateTime.ShamsiToday();
            invReqOut.Place = Place;
            invReqOut.Center = Center;
			invReqOut.Project = Project;
            invReqOut.SubSb = SubSb;
            // Once saved, this link is what the status query's childRef join matches, which moves
            // the status to 2.
            invReqOut.RefDoc = this.GenericDoc;
            invReqOut.Comments = "مرجع: {0} برای {1}".Translate(DocDescriptionDate, RefDoc.DocDescriptionDate);
            invReqOut.SetDocNoDocDate();

            // Each copied item recalculates its quantity only after all header fields have been
            // set.
            foreach(var item in invReqOut.Items)
                item.calcQty();

            return invReqOut;
        }

        /// <summary>
        /// Only when the referenced document is a CPurchaseReq, matched by full class name, does it
        /// list the order, invoice and amendment types for the remaining-quantity calculation. Any
        /// other reference, or a null ClassName, returns null.
        /// </summary>
        public override IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc)
        {
            if (refDoc.ClassName?.Equals(typeof(CPurchaseReq).FullName) == true)
                return new List<Type> { CPurchaseMgr.PurchaseDocTypeFactory.PurchaseOrderType, CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType , CPurchaseMgr.PurchaseDocTypeFactory.PurchaseReqCompliment };

            return null;
        }

        public static async Task<IList<PurchaseReqComplimentProxy>> GetPurchaseReqComplimentProxies
        (
            CStock xStock,
            string xFromDate,
            string xToDate,
            string exCnd = null
        )
        {
            // Merges optional parts: a null stock adds no stock filter, exCnd may be null, and a
            // fresh CInvReqBase supplies the user condition.
            var cnd = Condition.Merge(
                        xStock == null ? "" : Condition.MakeNumeric("{0}.Stock", xStock.ID),
                        Condition.Make("gd.DocDate", xFromDate, xToDate),
                        new CInvReqBase().GetUserCondition("{0}"),
                        exCnd);

            // Aliases in Select must match PurchaseReqComplimentProxy property names, because
            // AliasToBean fills the proxy by alias. The CASE yields the same three outcomes as
            // PurchaseReqComplimentStatus, but as fixed text labels and with the child check
            // tested first. The ordering is appended to the condition string: newest date first,
            // then highest number.
            return await CPersistable.GetListAsync<PurchaseReqComplimentProxy>(
                            typeof(CPurchaseReqCompliment),
                            new QueryParam
                            {
                                Select = @"{0}.ID as ID, 
                           gd.DocNo as DocNo, 
                           gd.DocDate as DocDate, 
                           gd.DocStatus as DocStatus,
                           rd.DocNo As RefDocNo,
                           gd.Comments as Comments,
                           gd.DocKind as DocKind, 
                           {0}.PersistTotalQty As TotalQty,
                           {0}.AttachmentCount as AttachmentCount,
                           creator.Name as CreatorName, 
                           editor.Name as EditorName, 
                           confirmer.Name as ConfirmerName,
                           place.Name as PlaceName,
                           project.Name as ProjectName,
                           (case 
                                 When (IsNull(childRef.ID, 0) != 0) Then 'اقدام شده'
                                 When ({0}.IsClosed = 0 And IsNull(childRef.ID, 0) = 0) Then 'منتظر اقدام'
                                 When (IsNull(childRef.ID, 0) = 0 Or {0}.IsClosed = 1) Then 'مختومه'
                                 Else 'نامشخص' 
                            End) as PurchaseReqComplimentStatus",
                                Join = @"join {0}.GenericDoc gd 
                         left join gd.RefDoc rd
                         left join CGenericDoc childRef On childRef.RefDoc.ID = {0}.ID
                         left join {0}.Place place
                         left join {0}.Project project
                         left join gd.Creator creator 
                         left join gd.Editor editor 
                         left join gd.Confirmer confirmer",
                                Condition = cnd
                                            + " Order By gd.DocDate Desc, gd.DocNo Desc",
                                ResultTransformer = Transformers.AliasToBean<PurchaseReqComplimentProxy>(),
                            }
                            , true);
        }
    }
}
