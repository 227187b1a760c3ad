/*
 * Converts treasury receipt and payment objects, their subject items and their subjects into
 * ViewModel dictionaries for the web layer. It also wraps CPersistable and CTreasuryMgr calls to
 * load, create, save and delete bond usages and receipt or payment documents. Several methods run
 * synchronous work through CalrenorOther.RunAsync so callers get a Task. SaveRcvPay is the central
 * path: it checks status, balance, totals and, for payments, account remainders, then saves inside
 * one DBSession, optionally moves the status through ChangeStatusRcvPay, and commits. When the
 * save fails on the document number, it sets a fresh number and repeats the same save and status
 * steps in that session.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Treasury;
using Solvorio.WebData.RestApiResult;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Resource;

namespace Solvorio.WebData.Repositories;

public partial class TreasuryRepository : ITreasuryRepository
{
    /// <summary>
    /// Returns null for a null item. With xGetList set it builds a flat list row that carries the
    /// status title and the document description. Otherwise it builds the edit shape, with amounts
    /// and currency plus nested Sbj, SubSb, Place, Center and Project dictionaries added below.
    /// DocDescription falls back to an empty string when SubjDoc is not an IFinDoc.
    /// </summary>
    public ViewModel ConvertRcvSbjItemToViewModel(CRcvSbjItem xItem, bool xGetList = false)
    {
        if (xItem == null)
            return null;
        else if (xGetList)
            return new() {
                { "ID",              xItem.ID            },
                { "RcvPayID",        xItem?.RcvPayID     },
                { "RcvPayDocDate",   xItem?.RcvPayDocDate },
                { "RcvPayDocNo",     xItem?.RcvPayDocNo   },
                { "Comments",        xItem?.Comments      },
                { "SbjDsc",          xItem.SbjDsc      },
                { "DocDescription",  (xItem.SubjDoc as IFinDoc)?.DocDescription ?? ""},
                { "Amount",          xItem.Amount      },
                { "DocStatusTitle",  xItem.DocStatusTitle},
                { "SubjDocID",       xItem.SubjDocID },
                { "SubjDoc",         this.ConvertSbjDocToViewModel(xItem?.SubjDoc)},
            };
        else
        {
            // CurrentCurrency defaults to ECurrency.IRR and CurrentCurrencySymbol to an empty
            // string when the item gives null.
            ViewModel dic = new() {
                    { "ID",                        xItem.ID                        },
                    { "RcvPayID",                  xItem?.RcvPayID                 },
                    { "ItemNo",                    xItem.ItemNo                    },
                    { "Amount",                    xItem.Amount                    },
                    { "BaseCurrencyAmount",        xItem.BaseCurrencyAmount        },
                    { "CurrentCurrencyRate",       xItem.CurrentCurrencyRate       },
                    { "DetailSymbol",              xItem.DetailSymbol              },
                    { "Comments",                  xItem.Comments                  },
                    { "CurrentCurrency",           xItem?.CurrentCurrency  ?? ECurrency.IRR        },
                    { "CurrentCurrencySymbol",     xItem?.CurrentCurrencySymbol ?? ""     },
                    { "SubjDocID",                 xItem.SubjDocID                 },
                    { "SubjDoc",                   this.ConvertSbjDocToViewModel(xItem?.SubjDoc)},
                };

            // Subject fields come from the item's own SbjID, SbjCode and SbjName plus the loaded
            // Sbj. BizRefID and ParentID use 0 when there is no reference or parent, and the
            // Account flags default to false, so the client gets plain values instead of null.
            ViewModel sbj = new ViewModel { 
                { "ID",                       xItem.SbjID                       },
                { "Code",                     xItem.SbjCode                     },
                { "CodeName",                 xItem.Sbj?.CodeName               },
                { "IsActive",                 xItem.Sbj?.IsActive               },
                { "IsLeaf",                   xItem.Sbj?.IsLeaf                 },
                { "BizRefID",                 xItem.Sbj?.BizRef?.ID   ?? 0           },
                { "ParentID",                 xItem.Sbj?.Parent?.ID   ?? 0           },
                { "Name",                     xItem.SbjName                     },
                { "DisplayName",              xItem.Sbj?.DisplayName            },
                { "IsForceDetail",            xItem.Sbj?.IsForceDetail          },
                { "SubSbDsc",                 xItem?.Sbj?.SubSbDsc              },
                { "SubSb",  new ViewModel {
                        { "ID",               xItem.Sbj?.SubSbID                },
                        { "CodeName",         xItem.Sbj?.SubSb?.CodeName        },
                    }
                },
                { "AccountDsc",               xItem.Sbj?.AccountDsc             },
                { "Account", new ViewModel {
                        { "ID",               xItem?.Account?.ID                },
                        { "Code",             xItem?.Account?.Code  .ToString() },
                        { "CodeName",         xItem?.Account?.CodeName          },
                        { "IsLeaf",           xItem.Account?.IsLeaf ?? false    },
                        { "HasSubSb",         xItem.Account?.HasSubSb ?? false  },
                        { "HasCenter",        xItem.Account?.HasCenter ?? false },
                        { "HasProject",       xItem.Account?.HasProject ?? false},
                        { "HasMultiCurrency", xItem.Account?.HasMultiCurrency ?? false },
                    }
                },
                { "SubjectTitle",             xItem.Sbj?.SubjectTitle           },
                { "PaySubjectClass",          xItem.Sbj?.PaySubjectClass        },
              };
            dic.Add("Sbj", sbj);

            // A missing or zero SubSb code is sent as an empty string instead of 0; otherwise
            // SubSbCodeText is used.
            dic.Add("SubSb", new ViewModel {
                    { "ID",                      xItem.SubSbID                   },
                    { "Code",                    (xItem.SubSb?.Code ?? 0) != 0 ? xItem.SubSbCodeText : ""},
                    { "CodeName",                xItem.SubSb?.CodeName             },
                    { "IsLeaf",                  xItem.SubSb?.IsLeaf ?? false      },
                 }
            );

            // Same rule as SubSb: a Place with Code 15 sends "15", and a Place with Code 0, or no
            // Place, sends "". Center and Project below follow the same rule.
            dic.Add("Place", new ViewModel {
                    { "ID",                      xItem.PlaceID                                },
                    { "Code",                    (xItem.Place?.Code ?? 0) != 0 ? xItem.Place.Code+"" : ""},
                    { "CodeName",                xItem.Place?.CodeName                        },
                    { "IsLeaf",                  xItem.Place?.IsLeaf ?? false                 },
                }
            );

            dic.Add("Center", new ViewModel {
                    { "ID",                      xItem.CenterID                                   },
                    { "Code",                    (xItem?.Center?.Code ?? 0) != 0 ? xItem.Center.Code+"" : ""},
                    { "CodeName",                xItem.Center?.CodeName                           },
                    { "IsLeaf",                  xItem.Center?.IsLeaf ?? false                    },
                }
            );

            dic.Add("Project", new ViewModel {
                    { "ID",                      xItem.ProjectID                                    },
                    { "Code",                    (xItem?.Project?.Code ?? 0) != 0 ? xItem.Project.Code+"" : ""},
                    { "CodeName",                xItem.Project?.CodeName                            },
                    { "IsLeaf",                  xItem.Project?.IsLeaf ?? false                     },
                }
            );

            return dic;
        }
    }

    /// <summary>
    /// Builds the subject picker shape for a receipt subject; xItem must not be null because ID is
    /// read without a null check. BizRefID and ParentID fall back to 0, and the nested SubSb and
    /// Account entries carry ID, code name and name.
    /// </summary>
    public ViewModel ConvertRcvSbjToConvertViewModel(CRcvSbj xItem)
    {
        return new ViewModel {
                { "ID",                     xItem.ID                          },
                { "Code",                   xItem.Code                        },
                { "CodeName",               xItem.CodeName                    },
                { "IsActive",               xItem.IsActive                    },
                { "IsLeaf",                 xItem.IsLeaf                      },
                { "BizRefID",               xItem.BizRef?.ID   ?? 0           },
                { "ParentID",               xItem.Parent?.ID   ?? 0           },
                { "Name",                   xItem.Name                        },
                { "DisplayName",            xItem.DisplayName                 },
                { "IsForceDetail",          xItem.IsForceDetail               },
                { "SubSb",  new ViewModel {
                        { "ID",             xItem.SubSbID                     },
                        { "CodeName",       xItem.SubSb?.CodeName             },
                        { "Name",           xItem.SubSb?.Name                 },
                    }
                },
                { "AccountDsc",             xItem.AccountDsc                  },
                { "Account", new ViewModel {
                        { "ID",             xItem.AccountID                   },
                        { "CodeName",       xItem.Account?.AccountCodeName    },
                        { "Name",           xItem.Account?.Name               },
                    }
                },
                { "SubjectTitle",           xItem.SubjectTitle                },
                { "PaySubjectClass",        xItem?.PaySubjectClass            },
              };
    }

    /// <summary>
    /// Mirrors ConvertRcvSbjToConvertViewModel key for key for a payment subject, so the client
    /// reads both with the same layout; xItem must not be null.
    /// </summary>
    public ViewModel ConvertPaySbjToConvertViewModel(CPaySbj xItem)
    {
        return new ViewModel {
                { "ID",                     xItem.ID                          },
                { "Code",                   xItem.Code                        },
                { "CodeName",               xItem.CodeName                    },
                { "IsActive",               xItem.IsActive                    },
                { "IsLeaf",                 xItem.IsLeaf                      },
                { "BizRefID",               xItem.BizRef?.ID   ?? 0           },
                { "ParentID",               xItem.Parent?.ID   ?? 0           },
                { "Name",                   xItem.Name                        },
                { "DisplayName",            xItem.DisplayName                 },
                { "IsForceDetail",          xItem.IsForceDetail               },
                { "SubSb",  new ViewModel {
                        { "ID",             xItem.SubSbID                     },
                        { "CodeName",       xItem.SubSb?.CodeName             },
                        { "Name",           xItem.SubSb?.Name                 },
                    }
                },
                { "AccountDsc",             xItem.AccountDsc                  },
                { "Account", new ViewModel {
                        { "ID",             xItem.AccountID                   },
                        { "CodeName",       xItem.Account?.AccountCodeName    },
                        { "Name",           xItem.Account?.Name               },
                    }
                },
                { "SubjectTitle",           xItem.SubjectTitle                },
                { "PaySubjectClass",        xItem?.PaySubjectClass            },
              };
    }

    /// <summary>
    /// An ID of 0 yields a new, unsaved CBondUsage for a create form; any other ID is loaded.
    /// </summary>
    public async Task<CBondUsage> GetBondUsage(int xID)
    {
        return (xID == 0) ? new CBondUsage() : await CPersistable.GetAsync<CBondUsage>(xID);
    }

    public Task<IList<CBondUsage>> GetBondUsages()
    {
        // Returns every bond usage, sorted by Title.
        return CPersistable.GetListAsync<CBondUsage>("Order By {0}.Title");
    }

    public CBondUsage SaveBondUsage(CBondUsage xBondUsage)
    {

        // Saves the given instance in place and returns that same object.
        xBondUsage.Save();
        return xBondUsage;
    }

    /// <summary>
    /// Returns false when no bond usage has that ID and throws when CanDelete is false. Otherwise
    /// it deletes the bond usage and returns true.
    /// </summary>
    public async Task<bool> DeleteBondUsage(int xID)
    {
        var bondUsage = await CPersistable.GetAsync<CBondUsage>(xID);

        if (bondUsage == null)
        {
            return false;
        }

        if (!bondUsage.CanDelete)
        {
            throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
        }
            
        await bondUsage.DeleteAsync();
        return true;
    }

    public CBondUsage convertViewModelToBondUsage(CBondUsage xBondUsage, ViewModel xModel)
    {
        // Interpolating the model value turns null into an empty string before
        // CalrenorPersianCharNormalization runs; Title is the only field copied.
        xBondUsage.Title           = $@"{xModel["Title"]}".CalrenorPersianCharNormalization();
        return xBondUsage;
    }

    /// <summary>
    /// IDs goes to Condition.MakeIn on the document ID, and the matching CGenericDoc rows become
    /// the parents for which CTreasuryMgr builds a payment. An empty match throws before
    /// CTreasuryMgr is called.
    /// </summary>
    public Task<CRcvPay> CreatPayFor(string IDs = "") => CalrenorOther.RunAsync(() =>
    {
        var parents = CPersistable.GetList<CGenericDoc>(Condition.MakeIn("{0}.ID", IDs)).ToList<IBizObject>();
        if(parents?.Count == 0) throw new Exception("موردي انتخاب نشده است!".Translate());
        return CTreasuryMgr.Instance().CreatePayFor(parents);
    });    
    
    /// <summary>
    /// Same flow as CreatPayFor, but CTreasuryMgr builds a receipt for the selected documents.
    /// </summary>
    public Task<CRcvPay> CreatRcvFor(string IDs = "") => CalrenorOther.RunAsync(() =>
    {
        var parents = CPersistable.GetList<CGenericDoc>(Condition.MakeIn("{0}.ID", IDs)).ToList<IBizObject>();
        if(parents?.Count == 0) throw new Exception("موردي انتخاب نشده است!".Translate());
        return CTreasuryMgr.Instance().CreateRcvFor(parents);
    });

    /// <summary>
    /// Builds the receipt or payment side-view filter form chosen by xIsRcv and returns it under
    /// the "FormContainer" key.
    /// </summary>
    public Task<ViewModel> GetRcvPaysList(bool xIsRcv = false, ViewModel xFiltersValue = null) => CalrenorOther.RunAsync(() => 
    {
        FormFieldCollection coll = new();
        IFormFieldContainer formCont = coll.AddRcvPaySideView(xIsRcv, () => null).Reset();

        formCont.BuildControls();

        // Filter values are applied after BuildControls, so they go onto controls that already
        // exist.
        if(xFiltersValue != null) formCont.SetValues(xFiltersValue);
        
        ViewModel dic = new();
        dic.Add("FormContainer", formCont);
        return dic;
    });

    /// <summary>
    /// A new receipt comes back only when xGetNewOnZero is true and xDocId is 0. With the flag
    /// false, an ID of 0 is still passed to GetXAsync.
    /// </summary>
    public async Task<CRcv> GetRcv(int xDocId = 0, bool xGetNewOnZero = false) 
    {
            if (xGetNewOnZero && xDocId == 0)
                return CTreasuryMgr.Instance().NewRcv("", true);            
            else
                return await CPersistable.GetXAsync<CRcv>(xDocId);
    }

    public async Task<CPay> GetPay(int xDocId = 0, bool xGetNewOnZero = false, int[] xPayPermitItems = null) 
    {
            // Without permit items the new payment gets an empty date string. With them it gets
            // today's Shamsi date and the items that CPayPermit.GetRemainedItemsByID reports as
            // remaining for those IDs.
            if (xGetNewOnZero && xDocId == 0)
                return CTreasuryMgr.Instance().NewPay(xPayPermitItems == null ? "" : CalrenorDateTime.ShamsiToday(), CPayPermit.GetRemainedItemsByID(xPayPermitItems)?.ToArray(), true);            
            else
                return await CPersistable.GetXAsync<CPay>(xDocId);
    }

    /// <summary>
    /// Flips a document between ApprovedReady and Confirmed. A status at or below Confirmed becomes
    /// Confirmed if it was ApprovedReady, and ApprovedReady otherwise; a status above Confirmed is
    /// kept. OnChangeStatus receives the old and new status before anything else. Moving to
    /// ApprovedReady calls DownToDraft, while a move to Confirmed calls UpToConfirm only when
    /// xIsSaved is true. For example, a Confirmed document becomes ApprovedReady and goes through
    /// DownToDraft.
    /// </summary>
    public CRcvPay ChangeStatusRcvPay(CRcvPay xRcvPay,ISession xDbs, bool xIsSaved = false)
    {              
        var newDocStatus = xRcvPay.DocStatus <= EDocStatus.Confirmed? xRcvPay.DocStatus == EDocStatus.ApprovedReady? EDocStatus.Confirmed : EDocStatus.ApprovedReady : xRcvPay.DocStatus;
        xRcvPay.OnChangeStatus(xDbs,xRcvPay.DocStatus, newDocStatus);
        if(newDocStatus == EDocStatus.ApprovedReady)
            xRcvPay.DownToDraft(xDbs);
        else if(xIsSaved)
            xRcvPay.UpToConfirm(xDbs);

        return xRcvPay;
    }

    /// <summary>
    /// Saves a receipt or payment inside one DBSession and returns a CalrenorOkResult. Warnings do not
    /// stop the save when xIgnoreWarning is true. Data is set to the document only when it was
    /// saved; otherwise the caller gets just the warning text and can call again with
    /// xIgnoreWarning set.
    /// </summary>
    public CalrenorOkResult SaveRcvPay(CRcvPay xRcvPay, bool xIgnoreWarning = false, bool xIsChangeState = false) 
    {
        // Collects warnings that the caller may override with xIgnoreWarning; hard errors go to
        // notBalancedMessageForCalrenor or are thrown.
        string xTempWarningMessageForCalrenor = "";
        // One session covers the save, the optional status change and the retry in the catch
        // block, and the finally block closes it on every path.
        DBSession dbSession = new DBSession();

        try
        {
            // Documents past Confirmed cannot be edited. This throw is caught below and rethrown
            // as a plain Exception with the same message, unless the document holds a doc number
            // validation error.
            if(xRcvPay.DocStatus > EDocStatus.Confirmed)
                throw new Exception("در وضعيت رسيدگي قرار دارد و قابل تغيير نيست");

            var notBalancedMessageForCalrenor = "";

            // An unbalanced document is only a warning when it is ApprovedReady and no status
            // change was asked for; in every other case it becomes a hard error. For example, an
            // unbalanced ApprovedReady payment saved with xIsChangeState false only warns, while
            // the same call with xIsChangeState true fails.
            if (!xRcvPay.Balanced)
            {
                if (xRcvPay.DocStatus == EDocStatus.ApprovedReady)
                {
                    if (xIsChangeState)
                        notBalancedMessageForCalrenor = "{0} موازنه نيست!".Translate(xRcvPay.DocDescription);
                    else
                        xTempWarningMessageForCalrenor = "{0} موازنه نيست!".Translate(xRcvPay.DocDescription);
                }
                else notBalancedMessageForCalrenor = "{0} موازنه نيست!".Translate(xRcvPay.DocDescription);                
            }

            // Rejects a document where SumDocs plus SumTahatorItems is 0 and SumSbjItems is also
            // 0.
            if (xRcvPay.SumDocs + xRcvPay.SumTahatorItems == 0 && xRcvPay.SumSbjItems == 0)
                throw new Exception("مقادير جمع هاي روشها و موضوعات دريافت صفر مي باشد ".Translate());

            if (xRcvPay is CPay)
            {                
                foreach(var it in xRcvPay.DocItems)                
                {
                    // Only new or changed items are checked, and only day cheques or cash methods
                    // whose account is the kernel's CashAccountID. Items with any other method
                    // skip the remainder test.
                    var isPayChq = (it.IsNew || it.IsDirty()) && (it as CPayChq is {} chq && chq.IsDayChq || it.Method.MethodType == ERcvPayMethodType.Cash && it.Method.Account.ID == CKernelMgr.Instance().CashAccountID);
                    if(isPayChq)
                    {  
                        double xRemain;
                        // Bank accounts use their own remainder; any other SubSb is measured by
                        // the method account's remainder for that SubSb.
                        if(it.SubSb is CBankAccount ba)
                            xRemain = ba.GetBankAccountRemain();
                        else 
                            xRemain = it.Method.Account.GetRemain(it.SubSb);
                        // A shortfall is a warning, not an error. With a remainder of 500 and an
                        // item amount of 800, a message naming the SubSb is appended, or naming
                        // the account when there is no SubSb. Messages for several items
                        // accumulate in one string.
                        if(xRemain < it.Amount)
                            xTempWarningMessageForCalrenor += string.Format("مانده {0} كمتر از {1} مي باشد !".Translate(), it.SubSb?.Name ?? it.Method.Account.Name, it.Amount);
                    }
                }
            }

            // Warnings are returned before the balance error is thrown, so the caller first sees
            // the warning with Data null and nothing saved. A retry with xIgnoreWarning can then
            // still fail on balance.
            if(!xTempWarningMessageForCalrenor.Empty() && !xIgnoreWarning)
                return new CalrenorOkResult  {
                                         Message = xTempWarningMessageForCalrenor,
                                         Data    = null,
                                        };
            
            if(!notBalancedMessageForCalrenor.Empty())
                throw new Exception(notBalancedMessageForCalrenor);

            // xIsSaved tells ChangeStatusRcvPay whether UpToConfirm may run after a move to
            // Confirmed.
            bool xIsSaved = false;
        
            if (xTempWarningMessageForCalrenor.Empty() || xIgnoreWarning)
            {
                xRcvPay.Save(dbSession);
                xIsSaved = true;
            }


            if (xIsChangeState)
            {
                ChangeStatusRcvPay(xRcvPay, dbSession.Session, xIsSaved);
            }

            // Commit runs only after the save and any requested status change have completed
            // without an exception.
            dbSession.Commit();
        }
        catch (Exception ex)
        {
            // Retries once when validation found an invalid doc number, or a duplicate doc number
            // on a new document. GetNewDocNo supplies a fresh number, and the same save, status
            // change and commit run again in the same session. An exception during the retry
            // propagates to the caller.
            if (xRcvPay?.ValidationExceptions?.Any(x =>  x is InvalidDocNoException || xRcvPay.IsNew && x is DocNoExistException) == true)
            {
                xRcvPay.DocNo = xRcvPay.GetNewDocNo();

                bool xIsSaved = false;

                if (xTempWarningMessageForCalrenor.Empty() || xIgnoreWarning)
                {
                    xRcvPay.Save(dbSession);
                    xIsSaved = true;
                }

                if (xIsChangeState)
                {
                    ChangeStatusRcvPay(xRcvPay, dbSession.Session, xIsSaved);
                }
                dbSession.Commit();                
            }
            else
                throw new Exception(ex.Message);
        }
        finally
        {
            dbSession?.Close();
        }        

        // Data carries the document when there was no warning or the warnings were ignored.
        // Message carries any warning text even after a successful save.
        return new CalrenorOkResult {
                                 Message = xTempWarningMessageForCalrenor,
                                 Data    = xTempWarningMessageForCalrenor.Empty() || xIgnoreWarning? xRcvPay : null,
                               };
    }

    /// <summary>
    /// Builds one list row from a RcvPayProxy. A new proxy shows today's Shamsi date instead of its
    /// DocDate, DocStatus is sent as its integer value, and CurrentCurrency defaults to
    /// ECurrency.IRR.
    /// </summary>
    public ViewModel ConvertRcvPayProxyToViewModel(RcvPayProxy xRcvPayProxy)
    {
        return new ViewModel {
                                { "ID",                 xRcvPayProxy.ID           },
                                { "CurrentCurrency",    xRcvPayProxy?.CurrentCurrency   ?? ECurrency.IRR },
                                { "DocNo",              xRcvPayProxy.DocNo        },
                                { "DocType",            xRcvPayProxy.DocType      },
                                { "DocDate",            xRcvPayProxy.IsNew? CalrenorDateTime.ShamsiToday() : xRcvPayProxy.DocDate },
                                { "Comments",           xRcvPayProxy.Comments     },
                                { "DocAmount",          xRcvPayProxy.DocAmount    },
                                { "DocKind",            xRcvPayProxy.DocKind      },
                                { "DocStatus",          (int)xRcvPayProxy.DocStatus },
                                { "DocStatusTitle",     xRcvPayProxy.DocStatusTitle},
                                { "DocDescription",     xRcvPayProxy.DocDescription},
                                { "SubSbName",          xRcvPayProxy.SubSbName    },
                                { "AttachmentCount",    xRcvPayProxy.AttachmentCount},
                                { "CreatorName",        xRcvPayProxy.CreatorName  },
                                { "ConfirmerName",      xRcvPayProxy.ConfirmerName},
                                { "EditorName",         xRcvPayProxy.EditorName   },
                                { "Amount",             xRcvPayProxy.Amount       },
                                { "SubSbCode",          xRcvPayProxy.SubSbCode    },
                                { "CenterCode",         xRcvPayProxy.CenterCode   },
                                { "ProjectCode",        xRcvPayProxy.ProjectCode  },
                                { "PlaceCode",          xRcvPayProxy.PlaceCode    },
                                { "MethodName",         xRcvPayProxy.MethodName   },
                                { "SbjName",            xRcvPayProxy.SbjName      },                                
                                { "ItemNo",             xRcvPayProxy.ItemNo       },
                            };
    }
}
