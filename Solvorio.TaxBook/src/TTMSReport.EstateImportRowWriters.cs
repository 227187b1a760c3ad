/*
 * Writes single rows into an Access database through an OleDbCommand whose named parameters must
 * already exist. Each method fills every parameter from one estate-activity or import/purchase
 * item and then runs ExecuteNonQuery, so each call inserts or updates exactly one row. Returned
 * items have their amounts negated on the item object itself before any parameter is set. Person
 * and location details come from the item's optional Person and from CPersonMgr.GetTTMSCityCode,
 * with empty or blank strings used where a person is missing. Any failure sets ExportTTMSError on
 * the report and rethrows a new exception that wraps the original and carries the item's
 * PersonName.
 */
using System;
using Solvorio.Common;
using Solvorio.Kernel;
using System.Data.OleDb;
using Solvorio.AccessControl;
using Solvorio.Person;
using Solvorio.Book;
using Solvorio.Contract;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Treasury;
using NHibernate.Criterion;

namespace Solvorio.TaxBook
{
	public partial class TTMSReport
	{
		/// <summary>
		/// Fills the estate parameters on a prepared command and executes it once; the caller owns
		/// the command and its parameter collection, and every parameter named here must already be
		/// defined on it or the indexer lookup fails inside the try block.
		/// </summary>
		private void WriteEstateActivity(OleDbCommand cmdInvoice, CTTMSEstateActivity estateActivity)
		{
			try
			{
				// The sign flip changes the caller's object, not a copy, so after the call a
				// returned activity keeps its negative Amount; calling again on the same object
				// would flip it back to positive.
				if (estateActivity.IsReturned)
				{
					estateActivity.Amount *= -1.0;
				}
				cmdInvoice.Parameters["@TarafeGharardadType"].Value = estateActivity.PersonSideType;
				cmdInvoice.Parameters["@GharardadNumber"].Value = estateActivity.ContractNo;
				cmdInvoice.Parameters["@GharardadDate"].Value = estateActivity.ContractDate;
				cmdInvoice.Parameters["@GharardadTypeCode"].Value = estateActivity.ContractType;
				cmdInvoice.Parameters["@KarbariType"].Value = estateActivity.KarbariType;
				// Starts as null and is filled through the ref argument; if the lookup leaves it
				// null, Convert.ToDecimal on a null string yields 0 for the state code.
				string melkStateCode = null;
				cmdInvoice.Parameters["@Melk_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(estateActivity.State, estateActivity.City, ref melkStateCode));
				cmdInvoice.Parameters["@Melk_StateCode"].Value = Convert.ToDecimal(melkStateCode);
				cmdInvoice.Parameters["@Melk_Address"].Value = estateActivity.Address;
				cmdInvoice.Parameters["@PelakSabti"].Value = estateActivity.RegistedPlak;
				// Mirrors the sign change above: a returned activity sends -1 here together with a
				// negated Amount, and any other activity sends 0.
				cmdInvoice.Parameters["@BargashtType"].Value = (estateActivity.IsReturned ? (-1) : 0);
				cmdInvoice.Parameters["@PardakhtDate"].Value = estateActivity.PaymentDate??"";
				cmdInvoice.Parameters["@Price"].Value = estateActivity.Amount.ToString()??"";
				// Only a Legal person maps to 2; Real persons and a missing Person both map to 1.
				cmdInvoice.Parameters["@T_TypeCode"].Value = ((estateActivity.Person?.PersonType == EPersonType.Legal) ? 2 : 1);
				// A missing Person counts as not foreign and gets 1, the same as a domestic
				// person.
				cmdInvoice.Parameters["@T_Tabeiat"].Value = (((estateActivity.Person != null && estateActivity.Person.Foreign) ? 2 : 1));
				// The first name is sent only for real persons. Other types get an empty
				// string, and a missing person gets a single space.
				cmdInvoice.Parameters["@T_Name"].Value = ((estateActivity.Person?.PersonType == EPersonType.Real) ? estateActivity.Person?.FName : "")??" ";
				// For a Real person this is the last name; for any other type it is CompanyName. A
				// missing Person makes both branches null, so a single space is sent.
				cmdInvoice.Parameters["@T_LastNameSherkatName"].Value = ((estateActivity.Person?.PersonType == EPersonType.Real) ? estateActivity.Person?.LName : estateActivity.Person?.CompanyName)??" ";
				cmdInvoice.Parameters["@T_EconomicNO"].Value = estateActivity.Person?.EconomicalCode??"";
				cmdInvoice.Parameters["@T_NationalCode"].Value = estateActivity.Person?.SSN??"";
				cmdInvoice.Parameters["@SanadNO"].Value = estateActivity.DocNo;
				cmdInvoice.Parameters["@SanadDate"].Value = estateActivity.DocDate??"";
				// Tel is passed through directly, with no empty-string substitution, so a missing
				// Person leaves this value null.
				cmdInvoice.Parameters["@T_Tell"].Value = estateActivity.Person?.Tel;
				string personStateCode = null;
				// With no Person, null state and city are handed to the lookup, and the resulting
				// codes go through Convert.ToDecimal just like the property codes above.
				cmdInvoice.Parameters["@T_CityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(estateActivity.Person?.State, estateActivity.Person?.City, ref personStateCode));
				cmdInvoice.Parameters["@T_StateCode"].Value = Convert.ToDecimal(personStateCode);
				cmdInvoice.Parameters["@T_Address"].Value = estateActivity.Person?.Address??"";
				cmdInvoice.Parameters["@T_PostCode"].Value = estateActivity.Person?.PostalCode??"";
				cmdInvoice.Parameters["@Tozih"].Value = estateActivity.Comment??"";
				// Parameter values stay on the command after execution, so the next call must
				// overwrite every one of them, which both methods do.
				cmdInvoice.ExecuteNonQuery();
			}
			catch (Exception innerException)
			{
				// The flag is set on the report before rethrowing, so the failure stays recorded
				// even if a caller catches the new exception.
				this.ExportTTMSError = true;
				throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + estateActivity.PersonName + ": " + innerException.Message, innerException);
			}
		}

		/// <summary>
		/// Fills the import/purchase parameters on a prepared command and executes it once,
		/// splitting the work into three parts: seller and goods fields, fields that depend on
		/// whether the item is an import, and amount columns chosen by currency state.
		/// </summary>
		private void WriteImport(OleDbCommand cmdInvoice, CTTMSImport importItem)
		{
			try
			{
				if (importItem.IsReturned)
				{
					// Only the six rial amounts are negated; the Currency, CurrencyRate and
					// CurrencyRial amounts keep their sign even for returned items.
					importItem.AmountAccordingLicence *= -1.0;
					importItem.AmountAccordingOffice *= -1.0;
					importItem.AmountOfDiscount *= -1.0;
					importItem.Tax *= -1.0;
					importItem.Toll *= -1.0;
					importItem.OtherToll *= -1.0;
				}
				cmdInvoice.Parameters["@KharidType"].Value = importItem.ImportPurchaseType;
				// As in the estate writer, only Legal maps to 2 and a missing Person maps to 1.
				cmdInvoice.Parameters["@HCForoushandeTypeCode"].Value = ((importItem.Person?.PersonType == EPersonType.Legal) ? 2 : 1);
				cmdInvoice.Parameters["@ForoushandeName"].Value = ((importItem.Person?.PersonType == EPersonType.Real) ? importItem.Person?.FName : "")??" ";
				cmdInvoice.Parameters["@ForoushandeLastNameSherkatName"].Value = ((importItem.Person?.PersonType == EPersonType.Real) ? importItem.Person?.LName : importItem.Person?.CompanyName)??" ";
				cmdInvoice.Parameters["@FaragirCode"].Value = importItem.Person?.SSN??"";
				// If CalrenorOther.Val64 yields zero for the good code, "1" is sent instead of the
				// item's code; otherwise the code string is passed unchanged.
				cmdInvoice.Parameters["@KalaCode"].Value = ((CalrenorOther.Val64(importItem.TTMSGoodCode, true) == 0L) ? "1" : importItem.TTMSGoodCode);
				// A GoodType of zero is replaced with the default OtherGoods.
				cmdInvoice.Parameters["@KalaType"].Value = ((Convert.ToInt32(importItem.GoodType) == 0) ? ECTTMSGoodType.OtherGoods : importItem.GoodType);
				cmdInvoice.Parameters["@KalaKhadamatName"].Value = importItem.TTMSGoodTitle;
				// In an import the seller location fields and the bill fields are null, and the
				// customs and LC fields are filled; the else branch reverses this.
				if (importItem.ImportPurchaseType == ECTTMSImportPurchaseType.Import)
				{
					cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = DBNull.Value;
					// An empty code becomes 0. A code that is not numeric makes Convert.ToDecimal
					// throw, which ends up in the wrapped exception below.
					cmdInvoice.Parameters["@KeshvarCode"].Value = ((importItem.CountryCode == "") ? decimal.Zero : Convert.ToDecimal(importItem.CountryCode));
					cmdInvoice.Parameters["@ForoushandeCityCode"].Value = DBNull.Value;
					cmdInvoice.Parameters["@ForoushandeStateCode"].Value = DBNull.Value;
					cmdInvoice.Parameters["@ForoushandeAddress"].Value = DBNull.Value;
					// The customs and LC number values are converted with ToString before they are
					// assigned.
					cmdInvoice.Parameters["@Kotaj_No"].Value = importItem.CuretageNO.ToString()??"";
					cmdInvoice.Parameters["@Kotaj_Date"].Value = importItem.CuretageDate??"";
					cmdInvoice.Parameters["@LC_No"].Value = importItem.LCNO.ToString()??"";
					cmdInvoice.Parameters["@LC_Date"].Value = importItem.LCDate??"";
					cmdInvoice.Parameters["@Gomrok_Arzyabi"].Value = importItem.EvaluationCustomsCode.ToString()??"";
					cmdInvoice.Parameters["@Gomrok_Vorud"].Value = importItem.InputOutputCustomsCode.ToString()??"";
					cmdInvoice.Parameters["@FactorNo"].Value = DBNull.Value;
					cmdInvoice.Parameters["@FactorDate"].Value = "";
				}
				else
				{
					// Only taxable sellers get a type-1 code of 1. All other sellers, and
					// a missing person, get null.
					if (importItem.Person?.HCForoushandeType1Code == EHCForoushandeType1Code.Taxable)
					{
						cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = 1;
					}
					else
					{
						cmdInvoice.Parameters["@HCForoushandeType1Code"].Value = DBNull.Value;
					}
					// An empty country code marks a domestic seller, whose city and state are
					// looked up. A null CountryCode does not equal "", so it takes the else
					// branch, where Convert.ToDecimal(null) gives 0.
					if (importItem.CountryCode == "")
					{
						cmdInvoice.Parameters["@KeshvarCode"].Value = DBNull.Value;
						// Filled through the ref argument by the lookup; if it stays null, the
						// state code becomes 0.
						string sellerStateCode = null;
						cmdInvoice.Parameters["@ForoushandeCityCode"].Value = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(importItem.State, importItem.City, ref sellerStateCode));
						cmdInvoice.Parameters["@ForoushandeStateCode"].Value = Convert.ToDecimal(sellerStateCode);
					}
					else
					{
						cmdInvoice.Parameters["@KeshvarCode"].Value = ((importItem.CountryCode == "") ? decimal.Zero : Convert.ToDecimal(importItem.CountryCode));
						cmdInvoice.Parameters["@ForoushandeCityCode"].Value = DBNull.Value;
						cmdInvoice.Parameters["@ForoushandeStateCode"].Value = DBNull.Value;
					}
					// The delivery address is used as the seller address only for non-import
					// purchases.
					cmdInvoice.Parameters["@ForoushandeAddress"].Value = importItem.DeliverAddress??"";
					cmdInvoice.Parameters["@Kotaj_No"].Value = DBNull.Value;
					cmdInvoice.Parameters["@Kotaj_Date"].Value = "";
					cmdInvoice.Parameters["@LC_No"].Value = "";
					cmdInvoice.Parameters["@LC_Date"].Value = "";
					cmdInvoice.Parameters["@Gomrok_Arzyabi"].Value = DBNull.Value;
					cmdInvoice.Parameters["@Gomrok_Vorud"].Value = DBNull.Value;
					cmdInvoice.Parameters["@FactorNo"].Value = importItem.BillNo??"";
					cmdInvoice.Parameters["@FactorDate"].Value = importItem.BillDate??"";
				}
				// These three fields are set the same way for both purchase kinds.
				cmdInvoice.Parameters["@SanadNO"].Value = importItem.DocNo;
				cmdInvoice.Parameters["@SanadDate"].Value = importItem.DocDate??"";
				cmdInvoice.Parameters["@Tozih"].Value = importItem.Comment??"";
				// Under a currency state the rial columns are null, and under a rial state the
				// currency, rate and rial-equivalent columns are null. The licence columns are
				// filled only for imports, and the discount columns only for purchases that are
				// not imports. For example, a domestic purchase in rials sends Price,
				// TakhfifPrice and the taxes, but PriceParvane and every Arz_ column go as null.
				bool isImport = importItem.ImportPurchaseType == ECTTMSImportPurchaseType.Import;
				// A CurrencyState that is neither Currency nor Rial leaves both flags false, so
				// the rial columns and the currency columns are all filled.
				bool isCurrency = importItem.CurrencyState == ETTMSCurrencyState.Currency;
				bool isRial = importItem.CurrencyState == ETTMSCurrencyState.Rial;
				if (isCurrency)
				{
					cmdInvoice.Parameters["@Price"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Price"].Value = importItem.AmountAccordingOffice;
				}
				// The licence amount belongs to imports, so it is null for non-imports even in a
				// rial state.
				if (isCurrency || !isImport)
				{
					cmdInvoice.Parameters["@PriceParvane"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@PriceParvane"].Value = importItem.AmountAccordingLicence;
				}
				// The discount amount applies only outside imports. The non-short-circuit | gives
				// the same result as || here, because both operands are plain booleans.
				if (isCurrency | isImport)
				{
					cmdInvoice.Parameters["@TakhfifPrice"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@TakhfifPrice"].Value = importItem.AmountOfDiscount;
				}
				if (isCurrency)
				{
					cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MaliatArzeshAfzoodeh"].Value = importItem.Tax;
				}
				if (isCurrency)
				{
					cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@AvarezArzeshAfzoodeh"].Value = importItem.Toll;
				}
				if (isCurrency)
				{
					cmdInvoice.Parameters["@SayerAvarez"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@SayerAvarez"].Value = importItem.OtherToll;
				}
				// From here on, every Arz_, ArzBarabari_ and MoadelRiali column follows the same
				// pattern: null under a rial state, with the same import and non-import gating as
				// the rial columns above.
				if (isRial)
				{
					cmdInvoice.Parameters["@ArzType"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzType"].Value = importItem.Currency;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@Arz_Price"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_Price"].Value = importItem.AmountAccordingOfficeCurrency;
				}
				if (isRial || !isImport)
				{
					cmdInvoice.Parameters["@Arz_PriceParvane"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_PriceParvane"].Value = importItem.AmountAccordingLicenceCurrency;
				}
				if (isRial | isImport)
				{
					cmdInvoice.Parameters["@Arz_TakhfifPrice"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_TakhfifPrice"].Value = importItem.AmountOfDiscountCurrency;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@Arz_MaliatArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_MaliatArzeshAfzoodeh"].Value = importItem.TaxCurrency;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@Arz_AvarezArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_AvarezArzeshAfzoodeh"].Value = importItem.TollCurrency;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@Arz_SayerAvarez"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@Arz_SayerAvarez"].Value = importItem.OtherTollCurrency;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@ArzBarabari_Price"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzBarabari_Price"].Value = importItem.AmountAccordingOfficeCurrencyRate;
				}
				if (isRial || !isImport)
				{
					cmdInvoice.Parameters["@ArzBarabari_PriceParvane"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzBarabari_PriceParvane"].Value = importItem.AmountAccordingLicenceCurrencyRate;
				}
				if (isRial | isImport)
				{
					cmdInvoice.Parameters["@ArzBarabari_TakhfifPrice"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzBarabari_TakhfifPrice"].Value = importItem.AmountOfDiscountCurrencyRate;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@ArzBarabari_MaliatArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					// This tax rate is sent in its string form, while the other rate columns are
					// assigned their values directly.
					cmdInvoice.Parameters["@ArzBarabari_MaliatArzeshAfzoodeh"].Value = importItem.TaxCurrencyRate.ToString()??"";
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@ArzBarabari_AvarezArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzBarabari_AvarezArzeshAfzoodeh"].Value = importItem.TollCurrencyRate;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@ArzBarabari_SayerAvarez"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@ArzBarabari_SayerAvarez"].Value = importItem.OtherTollCurrencyRate;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@MoadelRialiPrice"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiPrice"].Value = importItem.AmountAccordingOfficeCurrencyRial;
				}
				if (isRial || !isImport)
				{
					cmdInvoice.Parameters["@MoadelRialiPriceParvane"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiPriceParvane"].Value = importItem.AmountAccordingLicenceCurrencyRial;
				}
				if (isRial | isImport)
				{
					cmdInvoice.Parameters["@MoadelRialiTakhfifPrice"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiTakhfifPrice"].Value = importItem.AmountOfDiscountCurrencyRial;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@MoadelRialiMaliatArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiMaliatArzeshAfzoodeh"].Value = importItem.TaxCurrencyRial;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@MoadelRialiAvarezArzeshAfzoodeh"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiAvarezArzeshAfzoodeh"].Value = importItem.TollCurrencyRial;
				}
				if (isRial)
				{
					cmdInvoice.Parameters["@MoadelRialiSayerAvarez"].Value = DBNull.Value;
				}
				else
				{
					cmdInvoice.Parameters["@MoadelRialiSayerAvarez"].Value = importItem.OtherTollCurrencyRial;
				}
				// Executes the row with every parameter above freshly assigned for this item.
				cmdInvoice.ExecuteNonQuery();
			}
			catch (Exception innerException)
			{
				// Same error handling as the estate writer: the flag is set first, and the
				// original exception is kept as the inner exception.
				this.ExportTTMSError = true;
				throw new Exception("اطلاعات در فايل اكسس ثبت نشد : " + importItem.PersonName + ": " + innerException.Message, innerException);
			}
		}
	}
}
