/*
 * Keeps a contract in step with its complement documents, which record changes to it. The first
 * time a complement is saved, a snapshot of the referenced contract is stored as its InitialCopy.
 * On each save or delete, updateRefContract rebuilds the contract from that snapshot and then adds
 * every stored complement in date and number order. Once the last complement is gone, Delete
 * detaches and deletes the snapshot. Every member reaches the contract through RefContract, which
 * reads the parent of RefDoc.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
namespace Solvorio.Contract
{
    public class CContractComplement : CContractBase
    {
        /// <summary>
        /// Calls InitNew first and then sets the reference, so the copied currency and agreement
        /// rate come from the contract.
        /// </summary>
        public static CContractComplement New(CContract contract)
        {
            CContractComplement result = new CContractComplement();
            result.InitNew();
            result.RefContract = contract;
            result.CurrentCurrency = contract.CurrentCurrency;
            result.CurrencyAgreementRate = contract.CurrencyAgreementRate;
            return result;
        }
        public override String DocTypeTitle { get { return CContractMgr.Instance().ContractComplementTitle; } }

        public virtual String PluralDocTypeTitle { get { return "فهرست ".Translate() + CContractMgr.Instance().ContractComplementTitle; } }
        public override string LatinDocTypeTitle { get { return "ContractComplement"; } }

        public CContract RefContract
        {
            // Returns null when RefDoc or its parent is missing, or when the parent is not a
            // CContract.
            get { return RefDoc?.ParentDoc as CContract; }
            set { RefDoc = value.GenericDoc; }
        }

        public int RefContractNo { get { return RefDocNo; } }
        public String RefContractCode { get { return RefContract?.ContractCode ?? ""; } }

        public override IPerson Customer
        {
            get
            {
                return RefContract?.Customer;
            }
            // Assignments are ignored, so the customer always comes from the referenced contract.
            set { ; }
        }

        public override CSubSb SubSb
        {
            get
            {
                return RefContract?.SubSb;
            }
            // Assignments are ignored, so SubSb always follows the referenced contract.
            set { ; }
        }

        public override double PreRcvAmount
        {
            get
            {
                return preRcvAmount;
            }
            set
            {
                preRcvAmount = value;
            }
        }

        /// <summary>
        /// Does nothing until an InitialCopy exists. Otherwise it resets the percentages, amounts,
        /// discount and items from the snapshot, then adds each complement's values on top. For
        /// example, an initial PreRcvPercent of 10 with complements of +5 and -2 gives 13. Save and
        /// Delete both call this after the base save or delete of this complement.
        /// </summary>
        private void updateRefContract(DBSession dbs)
        {
            if (RefContract != null)
                if (RefContract.InitialCopy != null)
                {
                    RefDoc.LoadParentDoc(dbs, true);
                    //Reload Initial Values...
                    RefContract.PreRcvPercent = RefContract.InitialCopy.PreRcvPercent;
                    RefContract.PreRcvAmount = RefContract.InitialCopy.PreRcvAmount;
                    RefContract.PerformancePercent = RefContract.InitialCopy.PerformancePercent;
                    RefContract.ContractTaxPercent = RefContract.InitialCopy.ContractTaxPercent;
                    RefContract.Discount = RefContract.InitialCopy.Discount;

                    // The items are cleared and rebuilt from the snapshot, so the complements
                    // below are not added twice across repeated saves.
                    RefContract.Items.Clear();
                    foreach (CAbstractContractItem item in RefContract.InitialCopy.Items)
                    {
                        CAbstractContractItem cloned = RefContract.NewItem();
                        item.CopyTo(cloned);
                        RefContract.Items.Add(cloned);
                    }
                    IList<CContractComplement> complements = dbs.GetList<CContractComplement>("Select cc From CContractComplement cc left join cc.GenericDoc gd left join gd.RefDoc rd Where rd.ID=" + RefContract.ID + " Order By gd.DocDate, gd.DocNo");
                    foreach (CContractComplement complement in complements)
                    {
                        //Accumulate
                        RefContract.PreRcvPercent += complement.PreRcvPercent;
                        RefContract.PreRcvAmount += complement.PreRcvAmount;
                        RefContract.PerformancePercent += complement.PerformancePercent;
                        RefContract.ContractTaxPercent += complement.ContractTaxPercent;
                        RefContract.Discount += complement.Discount;
                        foreach (CAbstractContractItem item in complement.Items)
                        {
                            // An item that GetItem matches gets its InputQty increased. An item
                            // with no match is copied into the contract as a new line.
                            CAbstractContractItem refItem = RefContract.GetItem(item);
                            if (refItem == null)
                            {
                                refItem = RefContract.NewItem();
                                item.CopyTo(refItem);
                                RefContract.Items.Add(refItem);
                            }
                            else
                                refItem.InputQty += item.InputQty;
                        }
                    }
                    // Tax totals are recalculated after all fields and items have changed.
                    RefContract.CalcTotalTaxAmount();
                    Double total = RefContract.PayableAmount;
                }
        }
        /// <summary>
        /// A snapshot is made only when the contract has no InitialCopy yet, so later complements
        /// reuse the one made first. The snapshot is marked IsInitial, keeps the contract's DocNo
        /// and takes this complement's DocDate.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            base.Save(dbs);
            if (RefContract.InitialCopy == null)
            {
                RefDoc.LoadParentDoc(dbs, true);
                CContract initialContract = new CContract();
                initialContract.InitNew(dbs.Session, false, DocKind, CurrentCurrency);
                RefContract.CopyTo(initialContract, true);
                initialContract.DocNo = RefContract.DocNo;
                initialContract.DocDate = DocDate;
                initialContract.IsInitial = true;
                initialContract.SubSb = SubSb;
                initialContract.CalcTotalTaxAmount();
                initialContract.Save(dbs);
                RefContract.InitialCopy = initialContract;
            }
            // The contract is rebuilt and saved after the snapshot exists, because the rebuild
            // starts from it.
            updateRefContract(dbs);
            dbs.Save(RefContract);
        }
        /// <summary>
        /// Returns the base delete result on both paths.
        /// </summary>
        public override int Delete(DBSession dbs)
        {
            int result = base.Delete(dbs);
            updateRefContract(dbs);
            // Counts the complements that still reference the contract. When none remain, the
            // snapshot has no further use.
            if (Convert.ToInt32(dbs.GetFirstResult("Select Count(c.ID) From CContractComplement c Where c.GenericDoc.RefDoc.ID=" + RefContract.ID)) <= 0)
                if (RefContract.InitialCopy != null)
                {
                    CContract initialContract = RefContract.InitialCopy;
                    // The contract's link to the snapshot is cleared and saved before the snapshot
                    // is marked DELETED and deleted.
                    RefContract.InitialCopy = null;
                    RefContract.Save(dbs);
                    initialContract.DocStatus = EDocStatus.DELETED;
                    initialContract.Delete(dbs);
                    return result;
                }
            RefContract.Save(dbs);
            return result;
        }
    }
}
