/*
 * Recognizes market invoices and reject invoices, loads them as view-model rows, and fetches,
 * creates or copies them. The recognizer methods accept an instance, a Type or a doc-type string.
 * Each query method has two overloads. The one without a DBSession runs inside
 * CalrenorOther.RunWithDBSession and hands its session to the other. That overload rewrites the
 * caller's condition to the joined alias gd, builds a QueryParam, and fetches rows. Every concrete
 * document type is resolved at run time through CSaleMgr.SaleDocTypeFactory.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;

namespace Solvorio.Sale
{
    public class MarketSaleDocFactory: IMarketSaleDocFactory
    {
        #region invoice
        /// <summary>
        /// True for a CInvoice instance, for a Type that is or derives from CInvoice, or for a
        /// string equal to CInvoice.DOC_TYPE. Null and anything else give false.
        /// </summary>
        public bool IsInvoice(Object obj)
        {
            if (obj == null) return false;
            if (obj is CInvoice) return true;
            Type t = obj as Type;
            if (t != null && typeof(CInvoice).IsAssignableFrom(t)) return true;
            String s = obj as String;
            if (s != null && s.Equals(CInvoice.DOC_TYPE)) return true;
            return false;
        }
        public bool ExistsInvoice(String cnd)
        {
            return CPersistable.Exist<CInvoice>(cnd);
        }
        /// <summary>
        /// Matches CRejectInvoice in the same three ways as IsInvoice: an instance, an assignable
        /// Type, or its DOC_TYPE string.
        /// </summary>
        public bool IsRejectInvoice(Object obj)
        {
            if (obj == null) return false;
            if (obj is CRejectInvoice) return true;
            Type t = obj as Type;
            if (t != null && typeof(CRejectInvoice).IsAssignableFrom(t)) return true;
            String s = obj as String;
            if (s != null && s.Equals(CRejectInvoice.DOC_TYPE)) return true;
            return false;
        }
        public bool ExistsRejectInvoice(String cnd)
        {
            return CPersistable.Exist<CRejectInvoice>(cnd);
        }
        /// <summary>
        /// Both doc-type condition properties return null, so they add no filter.
        /// </summary>
        public String InvoiceDocTypeCondition { get { return null; } }
        public String RejectInvoiceDocTypeCondition { get { return null; } }
        public Type SaleDocItemType { get { return CSaleMgr.SaleDocTypeFactory.SaleDocItemType; } }

        public IList<ViewModel> GetInvoiceModels(String cnd)
        {
            return CalrenorOther.RunWithDBSession<IList<ViewModel>>(delegate (DBSession dbs) { 
                return GetInvoiceModels(dbs, cnd); 
            });
        }
        public IList<ViewModel> GetInvoiceModels(DBSession dbs, String cnd)
        {
            // The query joins {0}.GenericDoc as gd, so caller text written against the full path
            // is pointed at the alias. For example, "{0}.GenericDoc.DocNo = 5" becomes "gd.DocNo =
            // 5". Empty conditions are left untouched.
            if (!CalrenorOther.Empty(cnd)) cnd = cnd.Replace("{0}.GenericDoc", "gd");
            // CreateDate comes from a correlated subquery on IDGuide matched by the document ID.
            // Rows are ordered newest first by DocDate, then by DocNo.
            QueryParam param = new QueryParam()
            {
                Select = @"{0}.ID As ID, gd.DocNo As DocNo, gd.DocDate As DocDate, 
                    (Select idg.CreateDate From Solvorio.Common.IDGuide idg Where idg.ID={0}.ID) As CreateDate, 
                    {0}.Customer.Mobile As MarketCustomerMobile, 
                    {0}.Customer.Name As MarketCustomerName, 
                    {0}.Customer.Address As MarketCustomerAddress, 
                    {0}.PersistPayableAmount As PersistPayableAmount",
                Join = "join {0}.GenericDoc gd",
                Condition = Condition.Merge(cnd, "Order By gd.DocDate Desc, gd.DocNo Desc")
            };
            return CPersistable.GetList<ViewModel>(dbs, CSaleMgr.SaleDocTypeFactory.InvoiceType, param);
        }
        public IList<CViewModel> GetInvoiceModelsToPrepareTaxGovDoc(String cnd)
        {
            return CalrenorOther.RunWithDBSession<IList<CViewModel>>(delegate (DBSession dbs)
            {
                return GetInvoiceModelsToPrepareTaxGovDoc(dbs, cnd);
            });
        }
        public IList<CViewModel> GetInvoiceModelsToPrepareTaxGovDoc(DBSession dbs, String cnd)
        {
            // After the same alias rewrite, the user condition from CAbstractSaleDoc.UserCondition
            // is merged in. The ordering is then appended by plain concatenation rather than
            // through Condition.Merge.
            if(!CalrenorOther.Empty(cnd)) cnd = cnd.Replace("{0}.GenericDoc", "gd");
            cnd = Condition.Merge(cnd, CAbstractSaleDoc.UserCondition("{0}", null));
            // Derived amounts, with payable 1150, tax 90 and apx 10: Amount is 1150−90−10=1050 and
            // AmountWithTax is 1150−10=1140. Remain is DebitPayable minus Paid. RemainWithoutApx
            // also subtracts the apx amount.
            QueryParam param = new QueryParam()
            {
                Select = @"{0}.ID As ID, gd.DocNo As DocNo, gd.DocDate As DocDate, gd.DocType As DocType, 
                    {0}.Customer.Name As CustomerName, 
                    {0}.Customer.SSN As CustomerSSN, 
                    {0}.Customer.EconomicalCode As CustomerEcoCode, 
                    {0}.Customer.PostalCode As CustomerPostalCode, 
                    {0}.PersistPayableAmount-{0}.TaxAndTollAmount-{0}.PersistApxAmount As Amount,
                    {0}.TaxAndTollAmount As TaxAndTollAmount, 
                    {0}.PersistPayableAmount - {0}.PersistApxAmount As AmountWithTax,
                    {0}.PersistApxAmount As ApxAmount, 
                    {0}.DebitPayable - {0}.Paid As Remain, 
                    {0}.DebitPayable - {0}.PersistApxAmount - {0}.Paid As RemainWithoutApx,
                    {0}.TaxInp AS TaxInp",
                Join = "join {0}.GenericDoc gd",
                Condition = cnd + " Order By gd.DocDate Desc, gd.DocNo Desc",
            };
            IList<CViewModel> ret =  CPersistable.GetList<CViewModel>(dbs, CSaleMgr.SaleDocTypeFactory.InvoiceType, param);
            // Each loaded row gets two display titles. DocTypeTitle comes from the kernel manager.
            // TaxInpTitle comes from GetInpTitle, which needs TaxInp boxed as an int for the cast.
            foreach (CViewModel vm in ret)
            {
                vm["DocTypeTitle"] = CKernelMgr.Instance().GetDocTypeTitle(vm["DocType"].ToString());
                vm["TaxInpTitle"] = GetInpTitle((int) vm["TaxInp"]);
            }
            return ret;
        }

        /// <summary>
        /// Casts the number to ETaxGovDocInp, finds the enum field with that name, and returns its
        /// Description attribute. If the member has no description, the enum member name is
        /// returned instead.
        /// </summary>
        private String GetInpTitle(int inp)
        {
            ETaxGovDocInp pattern = (ETaxGovDocInp) inp;
            System.ComponentModel.DescriptionAttribute att = pattern.GetType().GetField(pattern.ToString()).GetCustomAttribute<System.ComponentModel.DescriptionAttribute>();
            if (att == null) return pattern.ToString();
            return att.Description;
        }

        public IList<CViewModel> GetRejectInvoiceModelsToPrepareTaxGovDoc(String cnd)
        {
            return CalrenorOther.RunWithDBSession<IList<CViewModel>>(delegate (DBSession dbs)
            {
                return GetRejectInvoiceModelsToPrepareTaxGovDoc(dbs, cnd);
            });
        }
        public IList<CViewModel> GetRejectInvoiceModelsToPrepareTaxGovDoc(DBSession dbs, String cnd)
        {
            // Same as the invoice version, except that Remain here starts from
            // PersistPayableAmount rather than DebitPayable. There is also no TaxInp column, so
            // only DocTypeTitle is added per row.
            if (!CalrenorOther.Empty(cnd)) cnd = cnd.Replace("{0}.GenericDoc", "gd");
            cnd = Condition.Merge(cnd, CAbstractSaleDoc.UserCondition("{0}", null));
            QueryParam param = new QueryParam()
            {
                Select = @"{0}.ID As ID, gd.DocNo As DocNo, gd.DocDate As DocDate, gd.DocType As DocType, 
                    {0}.Customer.Name As CustomerName, 
                    {0}.Customer.SSN As CustomerSSN, 
                    {0}.Customer.EconomicalCode As CustomerEcoCode, 
                    {0}.Customer.PostalCode As CustomerPostalCode, 
                    {0}.PersistPayableAmount-{0}.TaxAndTollAmount-{0}.PersistApxAmount As Amount,
                    {0}.TaxAndTollAmount As TaxAndTollAmount, 
                    {0}.PersistPayableAmount-{0}.PersistApxAmount As AmountWithTax,
                    {0}.PersistApxAmount As ApxAmount, 
                    {0}.PersistPayableAmount - {0}.Paid As Remain, 
                    {0}.PersistPayableAmount - {0}.PersistApxAmount - {0}.Paid As RemainWithoutApx",
                Join = "join {0}.GenericDoc gd",
                Condition = cnd + " Order By gd.DocDate Desc, gd.DocNo Desc",
            };
            IList<CViewModel> ret = CPersistable.GetList<CViewModel>(dbs, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, param);
            foreach (CViewModel vm in ret)
            {
                vm["DocTypeTitle"] = CKernelMgr.Instance().GetDocTypeTitle(vm["DocType"].ToString());
            }
            return ret;
        }

        public IList<ViewModel> GetRejectInvoiceModels(String cnd)
        {
            return CalrenorOther.RunWithDBSession<IList<ViewModel>>(delegate (DBSession dbs) {
                return GetRejectInvoiceModels(dbs, cnd); 
            });
        }
        public IList<ViewModel> GetRejectInvoiceModels(DBSession dbs, String cnd)
        {
            // The alias rewrite matches GetInvoiceModels, but this select list has no CreateDate
            // subquery.
            if (!CalrenorOther.Empty(cnd)) cnd = cnd.Replace("{0}.GenericDoc", "gd");
            QueryParam param = new QueryParam()
            {
                Select = "{0}.ID As ID, gd.DocNo As DocNo, gd.DocDate As DocDate, {0}.Customer.Mobile As MarketCustomerMobile, {0}.Customer.Name As MarketCustomerName, {0}.Customer.Address As MarketCustomerAddress, {0}.PersistPayableAmount As PersistPayableAmount",
                Join = "join {0}.GenericDoc gd",
                Condition = Condition.Merge(cnd, "Order By gd.DocDate Desc, gd.DocNo Desc")
            };
            return CPersistable.GetList<ViewModel>(dbs, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, param);
        }
        /// <summary>
        /// Loads by id through the runtime invoice type and casts the result to IMarketSaleDoc.
        /// </summary>
        public IMarketSaleDoc GetInvoice(int id)
        {
            return (IMarketSaleDoc)CPersistable.GetX(CSaleMgr.SaleDocTypeFactory.InvoiceType, id);
        }
        public IMarketSaleDoc GetRejectInvoice(int id)
        {
            return (IMarketSaleDoc)CPersistable.GetX(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, id);
        }
        /// <summary>
        /// A null EDocKind is passed, so NewSaleDoc receives no document kind.
        /// </summary>
        public IMarketSaleDoc NewInvoice()
        {
            return (IMarketSaleDoc)CAbstractSaleDoc.NewSaleDoc(CSaleMgr.SaleDocTypeFactory.InvoiceType, (EDocKind?)null);
        }
        public IMarketSaleDoc NewRejectInvoice()
        {
            return (IMarketSaleDoc)CAbstractSaleDoc.NewSaleDoc(CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, (EDocKind?)null);
        }
        /// <summary>
        /// Builds a reject invoice by copying the given document with CSaleMgr.CopyGoodDoc. The
        /// argument must be a CInvoice, or the cast throws.
        /// </summary>
        public IMarketSaleDoc NewRejectInvoice(IMarketSaleDoc invoice)
        {
            return (IMarketSaleDoc)CSaleMgr.CopyGoodDoc((CInvoice)invoice, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, true);
        }
        #endregion
    }
}
