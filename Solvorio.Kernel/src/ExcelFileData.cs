/*
 * Builds the list of spreadsheet descriptors (a 2-D cell array with row count, column count and
 * target .xlsx path) for a data export, without writing any files itself. PrepareExcelFiles
 * handles document exports: it filters the exportable dictionary by key substrings and passes the
 * matching records to SaleToExcelData, SubsbToExcelData and GenldItemToExcelData. It also routes
 * the customer step through a customization handler that can replace the list built so far.
 * PrepareTreeExcelFiles handles tree exports: it casts the given factory to the concrete factory
 * for the requested tree type, keeps only leaf nodes, and splits person and subsidiary data into
 * separate legal, real and unspecified sheets. Every file path is the given folder joined with a
 * fixed or data-derived title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Solvorio.Common;

using System.IO;
using Solvorio.Tree;
using NHibernate.Util;
using System.Windows.Input;
using Newtonsoft.Json;
using NHibernate.Tuple;
namespace Solvorio.Kernel
{
    /// <summary>
    /// Carries one sheet: Data holds the cells, RowCount and ColCount give the extent the writer
    /// should use, and FileName is the full output path.
    /// </summary>
    public class ExcelFileData
    {
        public object[,] Data { get; set; }
        public int RowCount { get; set; }
        public int ColCount { get; set; }
        public string FileName { get; set; }

        #region Sale/Purchase Docs, Invoice, Reject Invoice

        /// <summary>
        /// Each xHas flag enables one export family, and the order of the checks sets the order of
        /// the returned list: sales, sale returns, customers, subsidiary, then general-ledger
        /// items. Keys of xExportableData are matched by substring, so one key can feed several
        /// sections.
        /// </summary>
        public static List<ExcelFileData> PrepareExcelFiles(string xPath, IDictionary<string, IDictionary<string, Object>> xExportableData, 
            bool xHasInvoice, bool xHasApx, bool xHasCustomer, bool xHasSubsb, bool xHasGenldItem, string xJournalDocType, IList xDocType, string xDocDate)
        {
            List<ExcelFileData> vExcelFiles = new List<ExcelFileData>();

            // When the journal type matches "IsAllJournalDoc", every sale, return and customer-ID
            // step below is skipped and only the subsidiary and ledger sections can add files.
            bool vHasJournalDoc = xJournalDocType.ToString().CalrenorEqual("IsAllJournalDoc", true);

            #region Sale Doc

            // Appendix rows are only gathered when appendix export is on; they are passed with the
            // invoice rows so the helper can build both sheets at once.
            List<IDictionary<string, object>> vSaleApxData = !vHasJournalDoc && xHasApx ? xExportableData.Where(a => a.Key.Contains("CSaleDocApx")).Select(a => a.Value).ToList() : null;

            // Invoice records are needed whenever invoices, customers or appendices are requested,
            // because customer IDs and appendix sheets are derived from them. Keys that contain
            // "RejectInvoice" also contain "Invoice", so they are excluded explicitly here.
            List<IDictionary<string, object>> vSaleInvoiceData = !vHasJournalDoc && (xHasInvoice | xHasCustomer | xHasApx) ? xExportableData.Where(a => a.Key.Contains("Invoice") && !a.Key.Contains("RejectInvoice")).Select(a => a.Value).ToList() : null;

            // The final false argument marks these as sales rather than returns; the same helper
            // is called with true below.
            var vRetInvoice = !vHasJournalDoc ? SaleToExcelData.CreateSaleDocsExcelData(vSaleInvoiceData, vSaleApxData, false) : null;

            if ( vRetInvoice != null )
            {
                if ( xHasInvoice )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetInvoice.Data,
                        RowCount = vRetInvoice.RowCount + 1,
                        ColCount = vRetInvoice.ColCount,
                        FileName = xPath + "\\" + "فاكتور فروش" + ".xlsx"
                    });
                }
                // An appendix sheet is added only when the helper actually produced appendix
                // cells, so an enabled flag with no appendix rows adds no empty file.
                if ( xHasApx && vRetInvoice.ApxData != null && vRetInvoice.ApxData.Length > 0 )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetInvoice.ApxData,
                        RowCount = vRetInvoice.ApxRowCount + 1,
                        ColCount = vRetInvoice.ApxColCount,
                        FileName = xPath + "\\" + "اقلام ذيل فاكتور فروش" + ".xlsx"
                    });
                }
            }

            #endregion

            #region Reject Sale Doc

            // The same "CSaleDocApx" key filter as the sales section is used, so the return helper
            // receives the same appendix records.
            List<IDictionary<string, object>> vRejectApxData = !vHasJournalDoc && xHasApx ? xExportableData.Where(a => a.Key.Contains("CSaleDocApx")).Select(a => a.Value).ToList() : null;

            // Only keys containing "RejectInvoice" are taken, the complement of the sales filter
            // above.
            List<IDictionary<string, object>> vRejectInvoiceData = !vHasJournalDoc && (xHasInvoice | xHasCustomer | xHasApx) ? xExportableData.Where(a => a.Key.Contains("RejectInvoice")).Select(a => a.Value).ToList() : null;

            var vRetRejectInvoice = !vHasJournalDoc ? SaleToExcelData.CreateSaleDocsExcelData(vRejectInvoiceData, vRejectApxData, true) : null;

            if ( vRetRejectInvoice != null )
            {
                if ( xHasInvoice )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    { 
                        Data = vRetRejectInvoice.Data,
                        RowCount = vRetRejectInvoice.RowCount + 1,
                        ColCount = vRetRejectInvoice.ColCount,
                        FileName = xPath + "\\" + "فاكتور برگشت از فروش" + ".xlsx"
                    });
                }
                if ( xHasApx && vRetRejectInvoice.ApxData != null && vRetRejectInvoice.ApxData.Length > 0 )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetRejectInvoice.ApxData,
                        RowCount = vRetRejectInvoice.ApxRowCount + 1,
                        ColCount = vRetRejectInvoice.ApxColCount,
                        FileName = xPath + "\\" + "اقلام ذيل فاكتور برگشت از فروش" + ".xlsx"
                    });
                }
            }

            #endregion

            #region Customer Journal

            List<string> vDocCustomer = null;
            // Customer IDs are collected only outside journal mode and only when invoice records
            // were gathered.
            if ( !vHasJournalDoc && (vSaleInvoiceData != null || vRejectInvoiceData != null) )
            {
                //vDocCustomer maybe contain the ID of customer from Sale Document and Reject Sale Document

                vDocCustomer = vSaleInvoiceData?.Union(vRejectInvoiceData)?.Select(a =>
                {
                    // A missing Customer value becomes an empty string, which yields an empty ID.
                    var vCus = a["Customer"]?.ToString() ?? "";
                    string customerID = "";
                    //The customer ID is taken from the digits after the character #
                    if ( vCus.Contains("#") )
                    {
                        // Every digit after the first '#' is kept and all other characters are
                        // dropped, for example "Client #12-3x" gives "123". Values without '#'
                        // give "", and Distinct collapses repeated IDs, including repeated empty
                        // ones.
                        vCus.Substring(vCus.IndexOf("#") + 1).ForEach(str =>
                        {
                            customerID += char.IsDigit(str) ? str.ToString() : "";
                        });
                    }
                    return customerID;
                })?.Distinct()?.ToList();
            }

            // The handler is always called and receives the customer IDs together with the current
            // file list and the folder in a ViewModel. Its result is used only when customer
            // export is on.
            var vCusExcelFiles = (ViewModel)CKernelMgr.HandleBizCustomization.Handle(null, "ExcelFileData.ExportCustomerToExcel", vDocCustomer, null,
                new ViewModel()
                {
                    { "ExcelFiles", vExcelFiles},
                    { "Path",xPath}
                });
            if ( xHasCustomer )
            {
                // The list is replaced, not appended to, so whatever the handler returns under
                // "ExcelFiles" becomes the whole list. A value that is not a List<ExcelFileData>
                // turns into null through the as cast.
                vExcelFiles = vCusExcelFiles["ExcelFiles"] as List<ExcelFileData>;
            }

            #endregion

            #region Subsb

            // Only leaf subsidiary records are exported; every matching value must carry a boolean
            // IsLeaf entry for the cast to succeed.
            var vSubsbData = xHasSubsb ? xExportableData.Where(a => a.Key.Contains("SubSb") && (bool)a.Value["IsLeaf"]).Select(a => a.Value).Distinct()?.ToList() : null;

            // The helper is called even when the flag is off and receives the flag itself; the
            // null third argument means no tree nodes are given, only dictionary records.
            var vRetSubsb = SubsbToExcelData.CreateSubsbExcelData(vSubsbData, xHasSubsb, null);

            if ( xHasSubsb && vRetSubsb != null )
            {
                // Each of the three groups is written only when its row count is above one, so a
                // group with a single row or none produces no file.
                if ( vRetSubsb.RowLegal > 1 )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetSubsb.DataLegal,
                        RowCount = vRetSubsb.RowLegal,
                        ColCount = vRetSubsb.ColCount,
                        FileName = xPath + "\\" + "تفصيلي (حقوقي)" + ".xlsx"
                    });
                }

                if ( vRetSubsb.RowReal > 1 )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetSubsb.DataReal,
                        RowCount = vRetSubsb.RowReal,
                        ColCount = vRetSubsb.ColCount,
                        FileName = xPath + "\\" + "تفصيلي (حقيقي)" + ".xlsx"
                    });
                }

                if ( vRetSubsb.RowBoth > 1 )
                {
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vRetSubsb.DataBoth,
                        RowCount = vRetSubsb.RowBoth,
                        ColCount = vRetSubsb.ColCount,
                        FileName = xPath + "\\" + "تفصيلي (نامشخص)" + ".xlsx"
                    });
                }
            }

            #endregion

            #region Genld

            // Outside journal mode the invoice and return types are removed from the requested
            // document types, since those were handled above; in journal mode all requested types
            // are kept.
            var vDocType = !vHasJournalDoc ? xDocType?.Cast<string>()?.Where(a => a != "Invoice" && a != "RejectInvoice")?.ToList() : (xDocType == null ? null : xDocType.Cast<string>().ToList());

            // The Any call returns false on an empty type list, so when every requested type was
            // an invoice type no ledger records are selected.
            var vGenldItemData = xHasGenldItem && vDocType != null ? xExportableData.Where(a => vDocType.Any(d => a.Key.Contains("Solvorio.Kernel.CGenLdItem"))).Select(a => a.Value).ToList() : null;
            
            // xDocDate is passed through to the ledger helper, which also receives the flag and
            // may get null data.
            var vRetGenldItem = GenldItemToExcelData.CreateGenldItemExcelData(vGenldItemData, xHasGenldItem, xDocDate);

            if ( xHasGenldItem && vRetGenldItem != null )
            {
                vExcelFiles.Add(new ExcelFileData()
                {
                    Data = vRetGenldItem.Data,
                    RowCount = vRetGenldItem.RowCount,
                    ColCount = vRetGenldItem.ColCount,
                    FileName = xPath + "\\" + "اسناد حسابداري" + ".xlsx"
                });
            }

            #endregion


            return vExcelFiles;
        }

        #endregion
    }

    /// <summary>
    /// Adds tree exports to the same descriptor shape; the inherited static method is not used
    /// here.
    /// </summary>
    public class TreeExcelFileData : ExcelFileData
    {
        /// <summary>
        /// Selects the factory cast and the data helper in PrepareTreeExcelFiles; several members
        /// share one branch there.
        /// </summary>
        public enum ETreeType
        {
            Account,
            SubSb,
            Project,
            Center,
            Place,

            Customer,
            Vendor,
            SaleAgent,
            PurchaseAgent,
            PurchaseGood,
            SaleGood,
            InventoryGood
        }

        #region Account, SubSb, Center, Project, Place, Customer, Vendor, SaleAgent, PurchaseAgent, SaleGood, PurchaseGood, InventoryGood

        /// <summary>
        /// xCnd is passed to the factory's tree query as its condition. Depending on the branch, a
        /// sheet is either added straight to the list or stored in vData, which is added at the end
        /// only if it has columns.
        /// </summary>
        public static List<ExcelFileData> PrepareTreeExcelFiles(ETreeType xTreeType, ITreeFactory treeFactory, string xCnd = "", string xPath = "")
        {
            List<ExcelFileData> vExcelFiles = new List<ExcelFileData>();

            // This placeholder has zero columns, so it is dropped at the end unless a branch
            // replaces it.
            ExcelFileData vData = new ExcelFileData();

            switch ( xTreeType )
            {
                case ETreeType.Account:

                    // A factory of any other type gives null through the as cast, and the
                    // null-conditional chain then yields a null list instead of throwing.
                    var vAccounts = (treeFactory as CAccountFactory)?.GetTreeList(xCnd)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();

                    // The first argument tells the helper whether any account was found.
                    var vProData = AccountToExcelData.CreateAccountExcelData(vAccounts?.FirstOrDefault() != null, vAccounts);

                    // Accounts are added unconditionally, even when empty, and the file is named
                    // after the first leaf's title; with no leaves the name is just ".xlsx" in the
                    // folder.
                    vExcelFiles.Add(new ExcelFileData()
                    {
                        Data = vProData.Data,
                        RowCount = vProData.Row,
                        ColCount = vProData.ColCount,
                        FileName = xPath + "\\" + vAccounts?.FirstOrDefault()?.Title + ".xlsx"
                    });

                    break;

                case ETreeType.SubSb:

                    var vSubSb = (treeFactory as CSubSbFactory)?.GetTreeList(xCnd)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();
                    // Unlike the document export, tree nodes are passed instead of dictionary
                    // records and the flag is fixed to true.
                    var vSubSbData = SubsbToExcelData.CreateSubsbExcelData(null, true, vSubSb);
                    if ( vSubSbData != null )
                    {
                        if ( vSubSbData.RowLegal > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vSubSbData.DataLegal,
                                RowCount = vSubSbData.RowLegal,
                                ColCount = vSubSbData.ColCount,
                                FileName = xPath + "\\" + "تفصيلي (حقوقي)" + ".xlsx"
                            });
                        }

                        if ( vSubSbData.RowReal > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vSubSbData.DataReal,
                                RowCount = vSubSbData.RowReal,
                                ColCount = vSubSbData.ColCount,
                                FileName = xPath + "\\" + "تفصيلي (حقيقي)" + ".xlsx"
                            });
                        }

                        if ( vSubSbData.RowBoth > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vSubSbData.DataBoth,
                                RowCount = vSubSbData.RowBoth,
                                ColCount = vSubSbData.ColCount,
                                FileName = xPath + "\\" + "تفصيلي (نامشخص)" + ".xlsx"
                            });
                        }
                    }
                    break;

                case ETreeType.Project:

                    var vProject = (treeFactory as CProjectFactory)?.GetTreeList(xCnd)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();
                    // Projects, centers and places go through vData, so they are kept only when
                    // the helper reports a positive column count.
                    var vProjectData = AccountToExcelData.CreateProjectExcelData(false, vProject);
                    vData = new ExcelFileData()
                    {
                        Data = vProjectData.Data,
                        RowCount = vProjectData.Row,
                        ColCount = vProjectData.ColCount,
                        FileName = xPath + "\\" + vProject?.FirstOrDefault()?.Title + ".xlsx"
                    };

                    break;

                case ETreeType.Center:

                    // Centers are fetched with GetXTreeList, not the GetTreeList used by the other
                    // factories.
                    var vCenter = (treeFactory as CCenterFactory)?.GetXTreeList(xCnd)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();
                    var vCenterData = AccountToExcelData.CreateCenterExcelData(false, vCenter);
                    vData = new ExcelFileData()
                    {
                        Data = vCenterData.Data,
                        RowCount = vCenterData.Row,
                        ColCount = vCenterData.ColCount,
                        FileName = xPath + "\\" + vCenter?.FirstOrDefault()?.Title + ".xlsx"
                    };
                    break;

                case ETreeType.Place:

                    var vPlace = (treeFactory as CPlaceFactory)?.GetTreeList(xCnd)?.Where(item => item.IsLeaf)?.ToList()?.Distinct()?.ToList();
                    var vPlaceData = AccountToExcelData.CreatePlaceExcelData(false, vPlace);
                    vData = new ExcelFileData()
                    {
                        Data = vPlaceData.Data,
                        RowCount = vPlaceData.Row,
                        ColCount = vPlaceData.ColCount,
                        FileName = xPath + "\\" + vPlace?.FirstOrDefault()?.Title + ".xlsx"
                    };

                    break;

                case ETreeType.Customer:
                case ETreeType.Vendor:
                case ETreeType.SaleAgent:
                case ETreeType.PurchaseAgent:

                    // All four person kinds share one helper, which receives the factory and
                    // condition directly; the file names come from the factory's BizTitle.
                    var vRetPerson = PersonToExcelData.CreatePeronsExcelData(treeFactory, xCnd);

                    if ( vRetPerson != null )
                    {
                        if ( vRetPerson.RowLegal > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vRetPerson.DataLegal,
                                RowCount = vRetPerson.RowLegal,
                                ColCount = vRetPerson.ColCount,
                                FileName = xPath + "\\" + treeFactory.BizTitle + " (حقوقي)" + ".xlsx"
                            });
                        }

                        if ( vRetPerson.RowReal > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vRetPerson.DataReal,
                                RowCount = vRetPerson.RowReal,
                                ColCount = vRetPerson.ColCount,
                                FileName = xPath + "\\" + treeFactory.BizTitle + " (حقيقي)" + ".xlsx"
                            });
                        }

                        if ( vRetPerson.RowBoth > 1 )
                        {
                            vExcelFiles.Add(new ExcelFileData()
                            {
                                Data = vRetPerson.DataBoth,
                                RowCount = vRetPerson.RowBoth,
                                ColCount = vRetPerson.ColCount,
                                FileName = xPath + "\\" + treeFactory.BizTitle + " (نامشخص)" + ".xlsx"
                            });
                        }
                    }

                    break;

                case ETreeType.PurchaseGood:
                case ETreeType.SaleGood:
                case ETreeType.InventoryGood:

                    // The three goods kinds share one helper, which takes the factory and
                    // condition directly; the sheet is named after the factory's BizTitle.
                    var vRetGood = GoodToExcelData.CreateGoodsExcelData(treeFactory, xCnd);

                    vData = new ExcelFileData()
                    {
                        Data = vRetGood.Data,
                        RowCount = vRetGood.RowCount,
                        ColCount = vRetGood.ColCount,
                        FileName = xPath + "\\" + treeFactory?.BizTitle + ".xlsx"
                    };

                    break;
            }

            // The lifted comparison is false when vData is null, and for the zero-column
            // placeholder, so only a sheet with columns is appended.
            if ( vData?.ColCount > 0 )
            {
                vExcelFiles.Add(vData);
            }

            return vExcelFiles;
        }

        #endregion
    }
}
