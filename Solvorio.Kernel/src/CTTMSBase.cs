/*
 * Holds the shared data and behaviour of one tax-ledger entry (amount, discount, tax, tolls, bill
 * and counterparty details) and a flat proxy used to list those entries.
 * GetTTMSTransactionProxiesAsync queries any entry type into TTMSBaseProxy rows and fills each
 * row's Total, while CTTMSBase reads person and document details through its Person and GenericDoc
 * references. The NewTTMS factories choose the concrete entry class from a type or a chapter
 * value. calcTax and calcToll derive Tax and Toll from the bill date and the net amount, so
 * Amount, AmountOfDiscount, BillDate and PayTaxToll should be set before they run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using NHibernate.Transform ;
using NHibernate;
using NHibernate.Classic;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Flat, query-friendly copy of an entry: it is filled by alias mapping from HQL rows instead
    /// of by loading the full entity graph.
    /// </summary>
    public class TTMSBaseProxy : GenericDocProxy
    {
        public int    DocID         { get; set; }
        public double Amount        { get; set; }
        public double AmountOfDiscount { get; set; }
        public string BillDate      { get; set; }
        public string BillNo        { get; set; }
        public string Comment       { get; set; }

        public bool   Displayed     { get; set; }
        public string ErrorText     { get; set; }
        /// <summary>
        /// Has no setter and nothing here assigns it, so it stays null on proxies.
        /// </summary>
        public string EventText{ get; }
        public ECTTMSGoodType GoodType { get; set; }
        public string        GoodTypeTitle { get { return CalrenorOther.GetEnumDescription<ECTTMSGoodType>(GoodType); } }

        public bool   IncludeTaxToll{ get; set; }

        public bool IsLargeAmount { get; set; }
        public bool IsNotForReport { get; set; }
        public bool IsReported { get; set; }

        public bool     IsReturned { get; set; }
        /// <summary>
        /// Returned entries carry negative signed values so that sums over a list net them off. For
        /// example, Amount 500 with IsReturned gives AmountSigned -500.
        /// </summary>
        public double AmountSigned { get { return IsReturned ? Amount             * -1 : Amount; } }
        public double AmountOfDiscountSigned { get { return IsReturned ? AmountOfDiscount * -1 : AmountOfDiscount; } }
        public double     TaxSigned { get { return IsReturned ? Tax                * -1 : Tax; } }
        public double    TollSigned { get { return IsReturned ? Toll               * -1 : Toll; } }
        public double OtherTollSigned { get { return IsReturned ? OtherToll         * -1 : OtherToll; } }
        public double   TotalSigned { get { return IsReturned ? Total              * -1 : Total; } }

        public double OtherToll { get; set; }

        public bool PayTaxToll { get; set; }
        public string PersonEconomicalCode { get ; set; }
        public string PersonName { get; set; }
        public string PersonCity { get; set; }
        public string PersonAddress { get; set; }
        public string PersonNameComments { get; set; }
        public string PersonSSN { get; set; }

        public string ReportSegmentTitle { get; set; }

        public double     Tax { get; set; }
        public double TaxDeductionAmount { get; set; }
        public double    Toll { get; set; }
        public double   Total { get; set; }

        public string TTMSChapterTitle { get; }
        public string TTMSGoodCode { get; set; }
        public string TTMSGoodTitle { get; set; }

        /// <summary>
        /// Built from the translated label followed by a space and SubSbName.
        /// </summary>
        public string LogDescription { get { return Resource.CalrenorExtensionMethods.Translate("آرتيکل ماليات") + " " + SubSbName; } }
        public override string FullLogDescription { get { return base.FullLogDescription + " » " + LogDescription; } }
    
        /// <summary>
        /// Base members are copied first, then the named properties are copied by name. Members
        /// left out of this list, such as IsReported, Displayed, ErrorText, IsLargeAmount and
        /// PersonCity, are not carried over by this call.
        /// </summary>
        public override void CopyFrom(IPersistable obj)
        {
            base.CopyFrom(obj);
            this.CopyFrom(obj,
            new [] {
                "Amount",
                "AmountOfDiscount",
                "IsReturned",
                "BillDate",
                "BillNo",
                "Comment",
                "GoodType",
                "IncludeTaxToll",
                "OtherToll",
                
                "PayTaxToll",
                "PersonAddress",
                "PersonEconomicalCode",
                "PersonName",
                "PersonNameComments",
                "PersonSSN",
                
                "Tax",
                "TaxDeductionAmount",
                "Toll",
                "Total",
                
                "TTMSChapterTitle",
                "TTMSGoodCode",
                "TTMSGoodTitle"
                });
        }
    }
    /// <summary>
    /// Entry base class. Concrete chapters such as purchase and sale derive from it and supply
    /// TTMSChapterType, EventText and Total.
    /// </summary>
    public abstract class CTTMSBase : CPersistable, ICloneable
    {
        /// <summary>
        /// xTTMSType picks the mapped entity to query, and cnd is its filter in HQL. The ordering
        /// is appended to cnd, so cnd must not carry its own order by.
        /// </summary>
        public static async Task<IList<TTMSBaseProxy>>  GetTTMSTransactionProxiesAsync (Type xTTMSType, string cnd)
        {
            #region TTMSSelectClause

            var hql =new List<string>();
            if(typeof(CTTMSPurchase).IsAssignableFrom(xTTMSType))
            {
                hql.AddRange(new string[0]);
            }


            #endregion
            // {0} marks the queried entry in every clause. Every alias in Select must match a
            // writable property of TTMSBaseProxy or its base, because AliasToBean sets properties
            // by alias name. Fields not selected, such as TaxDeductionAmount, keep their defaults.
            var lst = await GetListAsync<TTMSBaseProxy>(xTTMSType,  new QueryParam
            {
                Select = @"{0}.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, gd.DocStatus as DocStatus, gd.Comments as Comments,
                            gd.DocKind as DocKind, gd.ID as DocID,
                            creator.Name as CreatorName, editor.Name as EditorName, confirmer.Name as ConfirmerName, 
                            {0}.BillNo as BillNo, {0}.BillDate as BillDate, {0}.Comment as Comment,
                            p.Name as PersonName, p.City as PersonCity, p.Address as PersonAddress, p.SSN as PersonSSN, p.EconomicalCode as PersonEconomicalCode, ps.Name as SubSbName, ps.Code as SubSbCode,
                            {0}.TTMSGoodTitle as TTMSGoodTitle, {0}.GoodType as GoodType, {0}.Amount as Amount, {0}.AmountOfDiscount as AmountOfDiscount, 
                            {0}.IsReturned as IsReturned, {0}.Tax as Tax, {0}.Toll as Toll, {0}.PayTaxToll as PayTaxToll, {0}.OtherToll as OtherToll",

                Join = @"left join {0}.GenericDoc gd left join {0}.Person p left join p.SubSb ps
                            left join gd.Creator creator left join gd.Editor editor left join gd.Confirmer confirmer",

                Condition = cnd  + " order by gd.DocDate, gd.DocNo",

                ResultTransformer =  Transformers.AliasToBean(typeof(TTMSBaseProxy)),
            });
            foreach (TTMSBaseProxy row in lst)
            {
                // Total is not selected, so it is derived per row from the net amount plus all
                // charges. For example, Amount 1000, discount 100, Tax 81, Toll 9 and OtherToll 0
                // give 990. The sign is not flipped here; TotalSigned handles returns.
                row.Total= row.Amount - row.AmountOfDiscount + row.Tax + row.Toll + row.OtherToll ;
            }
            return lst;
        }
        public CSubSb SubSb
        {
            get { return Person?.SubSb; }
        }
        public virtual IPerson Person { get; set; }
        /// <summary>
        /// Legal persons show the company name with PersonNameComments appended and no separator.
        /// Natural persons show "FName LName", or whichever part is not empty. When both parts are
        /// empty, LName is returned.
        /// </summary>
        public string PersonName
        {
            get
            {
                if (Person == null) return null;
                if (Person.IsLegal)
                {
                    return Person.CompanyName + PersonNameComments;
                }

                if( CalrenorOther.Empty(Person.FName))
                {
                    return Person.LName;
                }

                if(CalrenorOther.Empty(Person.LName) )
                {
                    return Person.FName;
                }


                return Person.FName + " " + Person.LName;
            }
        }

        public string PersonNameComments{set;get;}

        public string PersonAddress
        {
            get
            {
                return Person?.Address;
            }
        }

        public string PersonSSN
        {
            get
            {
                return Person?.SSN;
            }
        }

        public string PersonEconomicalCode
        {
            get
            {
                return Person?.EconomicalCode;
            }
        }

        public string SubSbName
        {
            get
            {
                return Person?.SubSbName;
            }
        }


        /// <summary>
        /// Gives 0 when there is no person or no SubSb.
        /// </summary>
        public long SubSbCode
        {
            get
            {
                return Person?.SubSb?.Code ?? 0;
            }
        }

        public CGenericDoc GenericDoc { get; set; }

        private CFinDoc finDoc;
        /// <summary>
        /// An explicitly set FinDoc wins. Otherwise the parent of GenericDoc is used when that
        /// parent is a CFinDoc. Setting FinDoc also replaces GenericDoc, so assigning null clears
        /// both.
        /// </summary>
        public CFinDoc FinDoc
        {
            get { return finDoc ?? GenericDoc?.ParentDocX as CFinDoc; }
            set {
                finDoc = value;
                GenericDoc = value?.GenericDoc;
            }
        }

        /// <summary>
        /// With no GenericDoc the getter returns 0 and the setter silently does nothing. DocID and
        /// DocDate behave the same way, with DocDate returning null.
        /// </summary>
        public int DocNo
        {
            get { return GenericDoc?.DocNo ?? 0; }
            set
            {
                if (GenericDoc != null)
                    GenericDoc.DocNo = value;
            }
        }
        public int DocID
        {
            get { return GenericDoc?.ID ?? 0; }
            set
            {
                if (GenericDoc != null)
                    GenericDoc.ID = value;
            }
        }

        public string DocDate
        {
            get { return GenericDoc?.DocDate; }
            set
            {
                if (GenericDoc != null)
                    GenericDoc.DocDate = value;
            }
        }

        public string CreatorName
        {
            get { return GenericDoc?.CreatorName; }
        }

        public string DocType
        {
            get { return GenericDoc?.DocType; }
        }

        public string BillNo { get; set; }
        public string BillDate { get; set; }

        public bool IsReported { get; set; }
        public bool IsNotForReport { get; set; }
        public bool PayTaxToll { get; set; }
        private bool _includeTaxToll;
        /// <summary>
        /// Reads as true whenever PayTaxToll is set. The stored flag is kept and shows again once
        /// PayTaxToll is cleared.
        /// </summary>
        public bool IncludeTaxToll { get => PayTaxToll ? true : _includeTaxToll ; set => _includeTaxToll = value; }
        public virtual bool IsReturned { get; set; }

        public string Comment { get; set; }

        public double TaxDeductionAmount { get; set; }

        public double Amount { get; set; }
        public double AmountOfDiscount { get; set; }

        public string TTMSGoodTitle { get; set; }
        public string TTMSGoodCode { get; set; }
        public ECTTMSGoodType GoodType{ get; set; }
        public string GoodTypeTitle { get { return CalrenorOther.GetEnumDescription<ECTTMSGoodType>(GoodType); } }

        public double Tax { get; set; }
        public double Toll { get; set; }
        public double OtherToll { get; set; }
        /// <summary>
        /// Has no setter here, so it reads 0 unless a derived class overrides it. TotalSigned and
        /// any sums depend on that override.
        /// </summary>
        public virtual double Total {
            get ;
        }

        public double AmountSigned { get { return IsReturned ? Amount             * -1 : Amount; } }
        public double AmountOfDiscountSigned { get { return IsReturned ? AmountOfDiscount * -1 : AmountOfDiscount; } }
        public double TaxSigned { get { return IsReturned ? Tax                * -1 : Tax; } }
        public double TollSigned { get { return IsReturned ? Toll               * -1 : Toll; } }
        public double OtherTollSigned { get { return IsReturned ? OtherToll         * -1 : OtherToll; } }
        public double TotalSigned { get { return IsReturned ? Total              * -1 : Total; } }

        public virtual ETTMSChapter TTMSChapterType { get ; }
        public string TTMSChapterTitle { get { return CalrenorOther.GetEnumDescription<ETTMSChapter>(TTMSChapterType); } }

        public virtual string EventText { get ;  }
        public bool   Displayed { get; set; }

        public string ErrorText { get; set; }


        public void ResetErrorText()
        {
            ErrorText = string.Empty;
        }

        /// <summary>
        /// Messages are joined with " , ". For example, adding "a" then "b" to an empty ErrorText
        /// gives "a , b".
        /// </summary>
        public void AddErrorText(string text)
        {
            ErrorText += CalrenorOther.Empty(ErrorText) ? text : " , " + text;
        }

        private IList<int> _subAggregatedTTMS ;
        /// <summary>
        /// Created empty on first read. Assigning null just makes the next read create a fresh
        /// list.
        /// </summary>
        public IList<int> SubAggregatedTTMS {
            get => _subAggregatedTTMS ?? (_subAggregatedTTMS = new List<int>());
            set => _subAggregatedTTMS = value ;
        }

        /// <summary>
        /// A null array is ignored. Duplicates are added as given.
        /// </summary>
        public void AddSubAggregatedTTMS (params int[] lst)
        {
            if (lst == null) return;
            foreach (int x in lst)
            {
                SubAggregatedTTMS.Add(x);
            }
        }

        public string ReportSegmentTitle { get; set; }


        public bool IsLargeAmount { get; set; }

        /// <summary>
        /// Shallow copy: Person, GenericDoc, the accounts and the SubAggregatedTTMS list are shared
        /// with the original, so changing that list through the clone also changes it in the
        /// original.
        /// </summary>
        public object Clone (  )
        {
            return this.MemberwiseClone ();
        }

        public CAccount TaxCreditAccount { get; set; }

        public CAccount TollCreditAccount { get; set; }

        public CAccount OtherTollCreditAccount { get; set; }
        public CAccount TaxDebitAccount { get; set; }

        public CAccount TollDebitAccount { get; set; }

        public CAccount OtherTollDebitAccount { get; set; }

        public CAccount PurchaseDiscountAccount { get; set; }

        public CAccount SaleDiscountAccount { get; set; }

        /// <summary>
        /// The ?. operator gives an empty code-name part when there is no person or SubSb.
        /// </summary>
        public override string LogDescription { get { return Resource.CalrenorExtensionMethods.Translate("آرتيکل ماليات") + " " + ((CTree)SubSb)?.CodeName; } }
        public override string FullLogDescription { get { return GenericDoc.FullLogDescription + " » " + LogDescription; } }

        /// <summary>
        /// Gives null for any T other than CTTMSPurchase or CTTMSSale, because the type-based
        /// overload only knows those two.
        /// </summary>
        public static T NewTTMS<T> () where T : CTTMSBase
        {
            return NewTTMS(typeof(T)) as T;
        }

        /// <summary>
        /// This overload passes false to the purchase and sale factories, while the chapter-based
        /// overload passes true.
        /// </summary>
        public static CTTMSBase NewTTMS(Type xTTMSClassType)
        {
            if (xTTMSClassType == typeof(CTTMSPurchase)) return CTTMSPurchase.NewTTMS(false);
            else if (xTTMSClassType == typeof(CTTMSSale)) return CTTMSSale.NewTTMS(false);
            else return null;
        }

        /// <summary>
        /// Commissioning has no factory and throws. Chapters not listed here return null, so
        /// callers must check the result.
        /// </summary>
        public static CTTMSBase NewTTMS(ETTMSChapter TTMSChapterType)
        {
            switch (TTMSChapterType)
            {
                case ETTMSChapter.ContractIn_LongTime:
                    return CTTMSContractIn.NewTTMS();
                case ETTMSChapter.ContractOut_LongTime:
                    return CTTMSContractOut.NewTTMS();
                case ETTMSChapter.Purchase:
                    return CTTMSPurchase.NewTTMS(true);
                case ETTMSChapter.Sale:
                    return CTTMSSale.NewTTMS(true);
                case ETTMSChapter.Export:
                    return CTTMSExport.NewTTMS();
                case ETTMSChapter.Import:
                    return CTTMSImport.NewTTMS();
                case ETTMSChapter.Commissioning:
                    throw new Exception ();
                case ETTMSChapter.Rent:
                    return CTTMSRent.NewTTMS();
                case ETTMSChapter.EstateActivity:
                    return CTTMSEstateActivity.NewTTMS();
            }
            return null;
        }

        public override void OnGetX(ISession dbs)
        {
            var z = GenericDoc.TTMSItems?.Count;
            base.OnGetX(dbs);
        }

        public override LifecycleVeto OnSave(ISession s)
        {
            return base.OnSave(s);
        }

        public override LifecycleVeto OnUpdate(ISession s)
        {
            return base.OnUpdate(s);
        }

        /// <summary>
        /// Copies the amounts, bill details, good type and flags. Person, GenericDoc, accounts,
        /// TaxDeductionAmount and the good title and code are left unchanged. IncludeTaxToll is
        /// read through the old entry's getter, so it comes out true whenever the old entry pays
        /// tax and toll.
        /// </summary>
        public virtual void CopyInformationFrom(CTTMSBase oldTTMS)
        {
            Amount = oldTTMS.Amount;
            AmountOfDiscount = oldTTMS.AmountOfDiscount;
            Tax = oldTTMS.Tax;
            Toll = oldTTMS.Toll;
            OtherToll = oldTTMS.OtherToll;
            BillDate = oldTTMS.BillDate;
            BillNo = oldTTMS.BillNo;
            Comment = oldTTMS.Comment;
            GoodType = oldTTMS.GoodType;
            IncludeTaxToll = oldTTMS.IncludeTaxToll;
            // PayTaxToll is taken from the old entry's PayTaxToll, so an entry that only includes
            // tax and toll is not turned into one that pays them.
            PayTaxToll = oldTTMS.PayTaxToll;
            IsReturned = oldTTMS.IsReturned;
        }

        public virtual void calcToll()
        {
            // The rate is looked up by BillDate and applied to the net amount. For example, Amount
            // 1000 and discount 200 give a base of 800. When PayTaxToll is off, the value is
            // forced to 0 rather than left as it was.
            Toll = PayTaxToll ? CTaxTollRate.GetTollValue(BillDate, Amount - AmountOfDiscount) : 0;
        }


        public virtual void calcTax()
        {
            // Uses the same net base and PayTaxToll rule as calcToll, with the tax rate in place
            // of the toll rate.
            Tax = PayTaxToll ? CTaxTollRate.GetTaxValue(BillDate, Amount - AmountOfDiscount) : 0;
        }
    }

}
