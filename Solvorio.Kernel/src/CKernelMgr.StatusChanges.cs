/*
 * Moves accounting documents through their status workflow and keeps related settings. ApproveDocs
 * finalises every document up to a date, optionally numbers it per financial year, and then stores
 * the new approve date. ChangeStatus and its async twin move chosen documents between Draft,
 * Confirm and Observed, each in its own session. DeleteDocs removes documents, and
 * RemoveSubAccounts merges ledger lines once their detail dimensions are stripped. A lazily built,
 * cached country list serves the code-to-name lookups.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using NHibernate;
using MB = System.Windows.Forms;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;
using System.Threading.Tasks;
using Solvorio.Messenger;

namespace Solvorio.Kernel
{
public partial class CKernelMgr{
	#region Solar Year

	//==================================================================================
	public void ApproveDocs(string xToDate){
		// Both dates are compared as strings, so the new date must be strictly later than the
		// stored approve date in string order; an empty stored date skips this check.
		if(!xToDate.ValidDate())
			throw new Exception("تاريخ '{0}' براي تنظيم تاريخ قطعي معتبر نمي باشد".Translate(xToDate));
		if(Instance().ApproveDate.ValidDate() && xToDate.CompareTo(Instance().ApproveDate) <= 0)
			throw new Exception("تاريخ '{0}' مي بايست از تاريخ قطعي قبلي '{1}' بزرگتر باشد".Translate(xToDate, Instance().ApproveDate));
		// The UseGenNo setting picks the numbering mode. In modes 2 and 4 each document must
		// already carry a GenNo. In modes 1 and 3 numbers are given out here. Other values do
		// neither.
		int LUseGenNo = Instance().UseGenNo;
		var LApproveDate = ApproveDate;
		// The range is (previous approve date, xToDate], or everything up to xToDate on the first
		// run. Only documents that have ledger items are taken.
		string cstr = "doc.DocDate <= '" + xToDate + "'";
		if(!LApproveDate.Empty())
			cstr += " and doc.DocDate > '" + LApproveDate + "'";
		cstr += " and size(doc.GenLdItems) >0";
		var LDBS = new DBSession(false, true);
		// Ordering by date and then ID fixes the sequence in which general numbers are handed out.
		var LResult = LDBS.GetList("from CGenericDoc doc where " + cstr + " order by doc.DocDate, doc.ID");
		// LLastFinYear starts at 0, so the first document always triggers the max-number query for
		// its year.
		int LMaxGenNo = 0;
		int LLastFinYear = 0;
		try{
			foreach(CGenericDoc LGenericDoc in LResult){
				// A single unready document aborts the whole run before Commit, so nothing is
				// approved and the approve date stays unchanged.
				if(!LGenericDoc.ParentDoc.CanApproved){
					LDBS.Close();
					throw new CException(LGenericDoc.DocTypeTitle + " شماره ".Translate() + LGenericDoc.DocNo + " مورخ ".Translate() + LGenericDoc.DocDate + " مربوط به قبل از ".Translate() + xToDate + " رسيدگي نشده است".Translate());
				}
				if(LGenericDoc.GenNo == 0 && (LUseGenNo == 2 || LUseGenNo == 4)){
					LDBS.Close();
					throw new CException(LGenericDoc.DocTypeTitle + " شماره ".Translate() + LGenericDoc.DocNo + " مورخ ".Translate() + LGenericDoc.DocDate + " مربوط به قبل از ".Translate() + xToDate + " شماره داده نشده است".Translate());
				}
				if(LUseGenNo == 1 || LUseGenNo == 3){
					// The year is read from the first four characters of DocDate. The max query
					// runs again only when this value differs from the previous document's, which
					// works because the list is date-ordered.
					int LYear = LGenericDoc.DocDate.Substring(0, 4).Val();
					if(LYear != LLastFinYear){
						CFYear fYear = CFYear.Get(LGenericDoc.DocDate);
						string cstr1 = "select max(d.GenNo) from CGenericDoc d";
						cstr1 += " where d.DocDate >= '" + fYear.StartDate + "'";
						cstr1 += " and d.DocDate <= '" + fYear.EndDate + "'";
						// Only already-approved documents count. For example, if the highest
						// approved GenNo in the year is 120, the next three documents get 121, 122
						// and 123.
						cstr1 += " and d.DocStatus = " + (int)EDocStatus.Approved;

						var LMaxValue = LDBS.GetFirstResult(cstr1);
						LMaxGenNo = (LMaxValue == null) ? 0 : (int)LMaxValue;
						LLastFinYear = LYear;
					}
					LGenericDoc.GenNo = ++LMaxGenNo;
				}
				// No explicit save is called. The changed status and numbers, together with the
				// new ApproveDate parameter, are written through the session on Commit.
				LGenericDoc.DocStatus = EDocStatus.Approved;
			}
			Param.SetParam(LDBS, "ApproveDate", xToDate);
			LDBS.Commit();
		}
		catch(Exception E){throw new CException(E.Message);}
	}
	//==================================================================================
	public string ApproveDate{
		// Reads the stored approve date; ApproveDocs advances it.
		get {return Param.GetParam("ApproveDate", true);}}
	//==================================================================================
	//==================================================================================
	public void LockDocs(string xToDate){
		LockDate = xToDate;
	}
	//==================================================================================
	public string LockDate{
		// Outside the Fa culture the lock date always reads as empty. Setting it still writes the
		// parameter.
		get {return (!AppConfig.Instance(false).CultureIsFa) ? "" : Param.GetParam("LockDate", true);}
		set {Param.SetParam("LockDate", value);}}
	//==================================================================================
	public bool ExistDraftSubSb(CSubSb xSubSb){
		var LDBS = new DBSession(false, true);
		string cstr = "select g.ID from CGenLdItem g";
		cstr += " where g.SubSb.ID = " + xSubSb.ID.ToString();
		// The filter is "not Draft", so confirmed, observed and approved documents all count.
		cstr += " and g.GenericDoc.DocStatus != " + ((int)EDocStatus.Draft).ToString();
		IList LResult = LDBS.GetList(cstr);
		LDBS.Close();
		return LResult.Count > 0;
	}
	//==================================================================================
	public bool ExistDraftAccount(CAccount xAccount){
		var LDBS = new DBSession(false, true);
		string cstr = "select g.ID from CGenLdItem g";
		cstr += " where g.Account.ID = " + xAccount.ID.ToString();
		cstr += " and g.GenericDoc.DocStatus != " + ((int)EDocStatus.Draft).ToString();
		IList LResult = LDBS.GetList(cstr);
		LDBS.Close();
		return LResult.Count > 0;
	}
	#endregion
	//==================================================================================
	public IList<IGenLdItem> RemoveSubAccounts(IList<IGenLdItem> xGenLdItems, bool removeSubsb = true, bool removeCenter = true, bool removePlace = true, bool removeProject = true){
		// With no dimension selected, the same list instance comes back untouched.
		if(!removeSubsb && !removeCenter && !removePlace && !removeProject)
			return xGenLdItems;
		List<IGenLdItem> LGenLdItems = new List<IGenLdItem>();
		IGenLdItem LAccum = null;
		int LCntr = 0;
		foreach(IGenLdItem genLdItem in xGenLdItems){
			bool Ldirty = false;
			if(removeSubsb && genLdItem.SubSb != null){
				genLdItem.SubSb = null;
				Ldirty = true;
			}
			if(removeCenter && genLdItem.Center != null){
				genLdItem.Center = null;
				Ldirty = true;
			}
			if(removePlace && genLdItem.Place != null){
				genLdItem.Place = null;
				Ldirty = true;
			}
			if(removeProject && genLdItem.Project != null){
				genLdItem.Project = null;
				Ldirty = true;
			}
			// The side test needs both debits, or both credits, to be non-zero with the same sign.
			// A debit line never merges into a credit line.
			if(Ldirty && LAccum != null && genLdItem.ParentID == LAccum.ParentID && genLdItem.Account.ID == LAccum.Account.ID && genLdItem.DocNo == LAccum.DocNo &&
				(genLdItem.Debit * LAccum.Debit > 0 || genLdItem.Credit * LAccum.Credit > 0) &&
				(removeSubsb || genLdItem.SubSbCode == LAccum.SubSbCode) &&
				(removeCenter || genLdItem.CenterCode == LAccum.CenterCode) &&
				(removePlace || genLdItem.PlaceCode == LAccum.PlaceCode) &&
				(removeProject || genLdItem.ProjectCode == LAccum.ProjectCode)){
				// Example: debit lines of 100 and 50 on the same account become one line of 150
				// with LCntr 2. The description is rebuilt from that count, and the reference
				// number is blanked because it no longer belongs to one source line.
				LCntr++;
				LAccum.Debit += genLdItem.Debit;
				LAccum.Credit += genLdItem.Credit;
				LAccum.Dsc = GetBriefGenLdDsc(LCntr);
				LAccum.DocRefNo = "";
			}
			else{
				// An unchanged or non-matching item starts a new group and becomes the accumulator
				// for the items that follow.
				LGenLdItems.Add(genLdItem);
				LAccum = genLdItem;
				LCntr = 1;
			}
		}
		return LGenLdItems;
	}
	//==================================================================================
	public IList<IFinDoc> DeleteDocs(List<int> docIds, bool withRefs = false){
		List<IFinDoc> LDeletedDocs = new List<IFinDoc>();
		// Duplicates are dropped, and higher IDs are deleted first.
		docIds = docIds.Distinct().OrderByDescending(x => x).ToList();
		foreach(int LId in docIds){
			var LDoc = LoadDoc(LId, true);
			if(LDoc != null){
				if(withRefs)
					DeleteDocWithRefdocs(LDoc.GenericDoc);
				else {
					// A non-deletable document throws at once. Documents deleted earlier in the
					// loop stay deleted, and the list built so far is lost to the caller.
					if(!LDoc.CanDelete)
						throw new CException("{0} فقط در وضعيت پيش نويس قابل حذف است".Translate(LDoc.DocTypeTitle));
					LDoc.Delete();
				}
				LDeletedDocs.Add(LDoc);
			}
		}
		return LDeletedDocs;
	}
	//==================================================================================
	public async Task<IList<IFinDoc>> DeleteDocsAsync(List<int> docIds, bool withRefs = false){
		List<IFinDoc> deletedDocs = new List<IFinDoc>();
		docIds = docIds.Distinct().OrderByDescending(x => x).ToList();
		foreach (int id in docIds){
			var doc = await LoadDocAsync(id, true);
			if (doc != null){
				if (withRefs)
					await DeleteDocWithRefdocsAsync(doc.GenericDoc);
				else{
					if (!doc.CanDelete)
						throw new CException("{0} فقط در وضعيت پيش نويس قابل حذف است".Translate(doc.DocTypeTitle));
					doc.Delete();
				}
				deletedDocs.Add(doc);
			}
		}
		return deletedDocs;
	}
	//==================================================================================
	public IList<IFinDoc> DeleteDocs(DBSession dbs, List<int> docIds, bool withRefs = false){
		List<IFinDoc> LDeletedDocs = new List<IFinDoc>();
		foreach(int LId in docIds.Distinct()){
			var LDoc = LoadDoc(dbs, LId, true);
			if(LDoc != null){
				if(withRefs)
					DeleteDocWithRefdocs(dbs, LDoc.GenericDoc);
				else {
					// Here the check is DocStatus above Draft rather than CanDelete.
					if(LDoc.DocStatus > EDocStatus.Draft)
						throw new CException(string.Format("{0} فقط در وضعيت پيش نويس قابل حذف است".Translate(), LDoc.DocTypeTitle));
					LDoc.Delete(dbs);
				}
				LDeletedDocs.Add(LDoc);
			}
		}
		return LDeletedDocs;
	}
	//==================================================================================
	public Tuple<int, string> ChangeStatus(IList docs, EDocStatus toStatus, bool DraftConfirm = true, bool xUseSessionForLoad = false){
		// Draft/confirm mode accepts targets up to Confirm. The other mode accepts Confirm and
		// above.
		if(DraftConfirm && toStatus > EDocStatus.Confirm || !DraftConfirm && toStatus < EDocStatus.Confirm)
			throw new Exception("فراخواني متد ChangeStatus با پارامترهاي نامعتبر!".Translate());
		int LResult = 0;
		IFinDoc LFinDoc = null;
		// Items that are not IBizObject are dropped, and duplicate IDs are removed.
		var LDocIds = docs?.OfType<IBizObject>().Select(x => x.ID)?.Distinct();
		// Moves up the workflow run in ascending ID order. Every other request runs in descending
		// order.
		if(DraftConfirm && toStatus == EDocStatus.Confirm || !DraftConfirm && toStatus == EDocStatus.Approved)
			LDocIds = LDocIds.OrderBy(x => x).ToList();
		else
			LDocIds = LDocIds.OrderByDescending(x => x).ToList();
		List<string> LDocErrorMsgs = new List<string>();
		foreach(var LDocId in LDocIds){
			// Each document gets its own session and commit, so earlier successes are kept when a
			// later document fails.
			DBSession LDBS = new DBSession(false, true);
			LFinDoc = null;
			try{
				// xUseSessionForLoad loads the document in the same session that applies the
				// transition. Otherwise it is loaded separately.
				LFinDoc = xUseSessionForLoad ? LoadDoc(LDBS, LDocId, true) : LoadDoc(LDocId, true);
				if(DraftConfirm){
					if(LFinDoc.DocStatus == EDocStatus.Draft && toStatus == EDocStatus.Confirm)
						LFinDoc.UpToConfirm(LDBS, true);
					else if(LFinDoc.DocStatus == EDocStatus.Confirm && toStatus == EDocStatus.Draft)
						LFinDoc.DownToDraft(LDBS, false);
				}
				else{
					if(LFinDoc.DocStatus == EDocStatus.Confirm && toStatus == EDocStatus.Observed)
						LFinDoc.UpToObserved(LDBS);
					else if(LFinDoc.DocStatus == EDocStatus.Observed && toStatus == EDocStatus.Confirm)
						LFinDoc.DownToConfirm(LDBS);
				}
				// A document whose current status fits neither transition is still committed and
				// counted as a success.
				LDBS.Commit();
				LResult++;
			}
			catch(Exception e){
				// LFinDoc is null when loading failed, so the line then starts with an empty
				// description.
				LDocErrorMsgs.Add(LFinDoc?.DocDescriptionDate + " : " + e.Message);
			}
			finally{if(LDBS.Session.IsOpen)LDBS.Close();}
		}
		return new Tuple<int, string>(LResult, string.Join(Environment.NewLine, LDocErrorMsgs));
	}
	//==================================================================================
	public async Task<Tuple<int, string>> ChangeStatusAsync(IList docs, EDocStatus toStatus, bool DraftConfirm = true, bool xUseSessionForLoad = false, IUser xCurrentUser = null){
		if(xCurrentUser == null)
			xCurrentUser = AccessMgr.Instance().CurrentUser;
		if(DraftConfirm && toStatus > EDocStatus.Confirm || !DraftConfirm && toStatus < EDocStatus.Confirm)
			throw new Exception("فراخواني متد ChangeStatus با پارامترهاي نامعتبر!".Translate());
		int LResult = 0;
		IFinDoc LFinDoc = null;
		var LDocIds = docs?.OfType<IBizObject>().Select(x => x.ID)?.Distinct();
		if(DraftConfirm && toStatus == EDocStatus.Confirm || !DraftConfirm && toStatus == EDocStatus.Approved)
			LDocIds = LDocIds.OrderBy(x => x).ToList();
		else
			LDocIds = LDocIds.OrderByDescending(x => x).ToList();
		foreach(var LDocId in LDocIds){
			DBSession LDBS = new DBSession(false, true);
			LFinDoc = null;
			try{
				if(xUseSessionForLoad)
					LFinDoc = await LoadDocAsync(LDBS, LDocId, true);
				else
					LFinDoc = await LoadDocAsync(LDocId, true);
				if(DraftConfirm){
					if(LFinDoc.DocStatus == EDocStatus.Draft && toStatus == EDocStatus.Confirm)
						await LFinDoc.UpToConfirmAsync(LDBS, true);
					else if(LFinDoc.DocStatus == EDocStatus.Confirm && toStatus == EDocStatus.Draft)
						await LFinDoc.DownToDraftAsync(LDBS, true);
				}
				else{
					if(LFinDoc.DocStatus == EDocStatus.Confirm && toStatus == EDocStatus.Observed)
						await LFinDoc.UpToObservedAsync(LDBS, (CAppUser)xCurrentUser);
					else if(LFinDoc.DocStatus == EDocStatus.Observed && toStatus == EDocStatus.Confirm)
						await LFinDoc.DownToConfirmAsync(LDBS);
				}
				await LDBS.CommitAsync();
				LResult++;
			}
			catch(Exception e){
				// Returning inside the loop still runs the finally block, so this document's
				// session is closed.
				return new Tuple<int, string>(LResult, LFinDoc?.DocDescriptionDate + " : " + e.Message);
			}
			finally{
				if(LDBS.Session.IsOpen)
					await LDBS.CloseAsync();
			}
		}
		// An empty message means every document was processed.
		return new Tuple<int, string>(LResult, "");
	}

	//==================================================================================
	public static string GetTTMSCountryName(string countryCode) {
		return GetTTMSCountryList().FirstOrDefault(c => $"{c.Value}" == countryCode)?.Text;
	}

	//==================================================================================
	public static List<TextValue> GetTTMSCountryList(bool withIran = false) {
		if(ttmsCountries == null)
			ttmsCountries = new List<TextValue>() { new TextValue { Text = "انگلستان", Value = "9801002" }, new TextValue { Text = "روماني", Value = "9801003" }, new TextValue { Text = "برزيل", Value = "9801004" }, new TextValue { Text = "المان", Value = "9801005" }, new TextValue { Text = "هلند", Value = "9801006" }, new TextValue { Text = "فيليپين", Value = "9801007" }, new TextValue { Text = "استراليا", Value = "9801008" }, new TextValue { Text = "ژاپن", Value = "9801009" }, new TextValue { Text = "اردن", Value = "9801010" }, new TextValue { Text = "فرانسه", Value = "9801011" }, new TextValue { Text = "پاكستان", Value = "9801012" }, new TextValue { Text = "اتريش", Value = "9801013" }, new TextValue { Text = "امارات متحده", Value = "9801014" }, new TextValue { Text = "ايتاليا", Value = "9801015" }, new TextValue { Text = "مالزي", Value = "9801016" }, new TextValue { Text = "مصـر", Value = "9801017" }, new TextValue { Text = "ارمنستان", Value = "9801018" }, new TextValue { Text = "بلژيك", Value = "9801019" }, new TextValue { Text = "فنلاند", Value = "9801020" }, new TextValue { Text = "آرژانتين", Value = "9801021" }, new TextValue { Text = "كانادا", Value = "9801022" }, new TextValue { Text = "تايلند", Value = "9801023" }, new TextValue { Text = "سوئد", Value = "9801100" }, new TextValue { Text = "ازبكستان", Value = "9801101" }, new TextValue { Text = "روسيه", Value = "9801102" }, new TextValue { Text = "يونان", Value = "9801103" }, new TextValue { Text = "لبنان", Value = "9801104" }, new TextValue { Text = "دبي", Value = "9801105" }, new TextValue { Text = "قطر", Value = "9802002" }, new TextValue { Text = "كره جنوبي", Value = "9802003" }, new TextValue { Text = "كره شمالي", Value = "9802005" }, new TextValue { Text = "قرقيزستان", Value = "9802006" }, new TextValue { Text = "كويت", Value = "9802007" }, new TextValue { Text = "تركيه", Value = "9802008" }, new TextValue { Text = "چين", Value = "9802009" }, new TextValue { Text = "سوئيس", Value = "9802010" }, new TextValue { Text = "دانمارك", Value = "9802011" }, new TextValue { Text = "يوگوسلاوي", Value = "9802012" }, new TextValue { Text = "اذربايجان شوروي", Value = "9802013" }, new TextValue { Text = "قزاقستان", Value = "9802014" }, new TextValue { Text = "اسپانيا", Value = "9802016" }, new TextValue { Text = "گرجستان", Value = "9802017" }, new TextValue { Text = "تايوان", Value = "9802019" }, new TextValue { Text = "تاجيكستان", Value = "9802021" }, new TextValue { Text = "داغستان", Value = "9802022" }, new TextValue { Text = "افغانستان", Value = "9802100" }, new TextValue { Text = "هندوستان", Value = "9802200" }, new TextValue { Text = "بحرين", Value = "9802351" }, new TextValue { Text = "عمان", Value = "9802352" }, new TextValue { Text = "عربستان", Value = "9802402" }, new TextValue { Text = "سوريه", Value = "9802521" }, new TextValue { Text = "اكراين", Value = "9802522" }, new TextValue { Text = "لهستان", Value = "9802523" }, new TextValue { Text = "سريلانكا", Value = "9802524" }, new TextValue { Text = "ونزوئلا", Value = "9802525" }, new TextValue { Text = "نيوزيلند", Value = "9802526" }, new TextValue { Text = "بنگلادش", Value = "9802527" }, new TextValue { Text = "نيجريه", Value = "9802528" }, new TextValue { Text = "مجارستان", Value = "9802529" }, new TextValue { Text = "هند", Value = "9802600" }, new TextValue { Text = "امريكاي  شمالي", Value = "9804000" }, new TextValue { Text = "امريكا", Value = "9804001" }, new TextValue { Text = "امريكاي  جنوبي", Value = "9805000" }, new TextValue { Text = "اقيانوسيه", Value = "9806000" }, new TextValue { Text = "بلغارستان", Value = "9806001" }, new TextValue { Text = "اندونزي", Value = "9806002" }, new TextValue { Text = "ويتنام", Value = "9806003" }, new TextValue { Text = "آلباني", Value = "9806004" }, new TextValue { Text = "پرتغال", Value = "9806005" }, new TextValue { Text = "جمهوري چك", Value = "9806006" }, new TextValue { Text = "بلاروس", Value = "9806007" }, new TextValue { Text = "سنگاپور", Value = "9806008" }, new TextValue { Text = "يمن", Value = "9806009" }, new TextValue { Text = "گواتمالا", Value = "9806010" }, new TextValue { Text = "اكوادور", Value = "9806011" }, new TextValue { Text = "نروژ", Value = "9806012" }, new TextValue { Text = "لوكزامبورگ", Value = "9806013" }, new TextValue { Text = "قبرس", Value = "9806014" }, new TextValue { Text = "آبهاي بين المللي", Value = "9806015" }, new TextValue { Text = "اسلواكي", Value = "9806016" }, new TextValue { Text = "ايسلند", Value = "9806017" }, new TextValue { Text = "تونس", Value = "9806018" }, new TextValue { Text = "سودان", Value = "9806019" }, new TextValue { Text = "ليتواني", Value = "9806020" }, new TextValue { Text = "ترينيداد و توباگو", Value = "9806021" }, new TextValue { Text = "مالتا", Value = "9806022" }, new TextValue { Text = "اسلووني", Value = "9806023" }, new TextValue { Text = "اتيوپي", Value = "9806024" }, new TextValue { Text = "ايرلند", Value = "9806025" }, new TextValue { Text = "تانزانيا", Value = "9806026" }, new TextValue { Text = "جيبوتي", Value = "9806027" }, new TextValue { Text = "كنيا", Value = "9806028" }, new TextValue { Text = "مقدونيه", Value = "9806029" }, new TextValue { Text = "ميانمار", Value = "9806028" }, new TextValue { Text = "كنيا", Value = "9806030" }, new TextValue { Text = "شيلي", Value = "9806031" }, new TextValue { Text = "كامرون", Value = "9806032" }, new TextValue { Text = "موزامبيك", Value = "9806033" }, new TextValue { Text = "مغولستان", Value = "9806034" }, new TextValue { Text = "الجزاير", Value = "9806035" }, new TextValue { Text = "پاراگوئه", Value = "9806036" }, new TextValue { Text = "اسكاتلند", Value = "9806037" } };
		
		// A fresh sorted copy is built on each call, so inserting the Iran entry or any caller
		// change leaves the cache untouched.
		var lst = ttmsCountries.OrderBy(x => x.Text).ToList();
		// When requested, the translated Iran entry with an empty value goes first, ahead of the
		// sorted names.
		if(withIran)
			lst.Insert(0, new TextValue { Text = "ايران".Translate(), Value = "" });

		return lst;
	}
}}
