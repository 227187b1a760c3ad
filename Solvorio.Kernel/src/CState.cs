/*
 * Supplies a fixed, code-numbered list of state names for address entry, picking the set by the
 * application's culture setting. It uses no database or shared state, and builds a new list on
 * every call.
 */
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;

namespace Solvorio.Kernel
{
	public class CState
	{
		public CState()
		{
		}

		public CState(long xCode, string xName)
		{
			Code = xCode;
			Name = xName;
		}

		public string Name { get; set; }
		public long Code { get; set; }

		public static IList<CState> GetList()
		{
			List<CState> res = new List<CState>();
			// The Persian-culture list has 31 entries and the other list has 19, each numbered
			// from 1, so the same code means a different state depending on culture.
			if (AppConfig.Instance().CultureIsFa)
			{
				res.Add(new CState(1, "تهران"));
				res.Add(new CState(2, "خراسان رضوي"));
				res.Add(new CState(3, "اصفهان"));
				res.Add(new CState(4, "آذربايجان شرقي"));
				res.Add(new CState(5, "البرز"));
				res.Add(new CState(6, "فارس"));
				res.Add(new CState(7, "خوزستان"));
				res.Add(new CState(8, "قم"));
				res.Add(new CState(9, "كرمان"));
				res.Add(new CState(10, "آذربايجان غربي"));
				res.Add(new CState(11, "سيستان و بلوچستان"));
				res.Add(new CState(12, "گيلان"));
				res.Add(new CState(13, "كرمانشاه"));
				res.Add(new CState(14, "همدان"));
				res.Add(new CState(15, "مركزي"));
				res.Add(new CState(16, "يزد"));
				res.Add(new CState(17, "اردبيل"));
				res.Add(new CState(18, "هرمزگان"));
				res.Add(new CState(19, "قزوين"));
				res.Add(new CState(20, "زنجان"));
				res.Add(new CState(21, "لرستان"));
				res.Add(new CState(22, "كردستان"));
				res.Add(new CState(23, "گلستان"));
				res.Add(new CState(24, "مازندران"));
				res.Add(new CState(25, "خراسان شمالي"));
				res.Add(new CState(26, "بوشهر"));
				res.Add(new CState(27, "خراسان جنوبي"));
				res.Add(new CState(28, "ايلام"));
				res.Add(new CState(29, "چهارمحال بختياري"));
				res.Add(new CState(30, "سمنان"));
				res.Add(new CState(31, "كهكلويه و بوير احمد"));
			}
			else
			{
				res.Add(new CState(1, "اربيل"));
				res.Add(new CState(2, "انبار"));
				res.Add(new CState(3, "بابل"));
				res.Add(new CState(4, "بصره"));
				res.Add(new CState(5, "بغداد"));
				res.Add(new CState(6, "حلبچه"));
				res.Add(new CState(7, "دهوك"));
				res.Add(new CState(8, "دياله"));
				res.Add(new CState(9, "ذي\u200Cقار"));
				res.Add(new CState(10, "سليمانيه"));
				res.Add(new CState(11, "صلاح\u200Cالدين"));
				res.Add(new CState(12, "قادسيه"));
				res.Add(new CState(13, "كربلا"));
				res.Add(new CState(14, "كركوك"));
				res.Add(new CState(15, "مثني"));
				res.Add(new CState(16, "ميسان"));
				res.Add(new CState(17, "نينوا"));
				res.Add(new CState(18, "واسط"));
				res.Add(new CState(19, "نجف"));
			}
			// The result is sorted by name, so its order no longer follows the codes, and callers
			// should match states by Code, not by position.
			return res.OrderBy(s=>s.Name).ToList();
		}
	}
}
