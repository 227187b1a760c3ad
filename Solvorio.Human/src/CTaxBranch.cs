using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Human
{
    /// <summary>
    /// A branch of the employer that reports to a tax office: its code, name, contacts and the sub-ledger that the
    /// payroll voucher posts its tax to.
    /// </summary>
    public class CTaxBranch : CPersistable, ILoggable
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string PostalCode { get; set; }
        public CSubSb SubSb { get; set; }

        public string CodeName => Code + " - " + Name;

        public static IList<CTaxBranch> GetList()
        {
            return GetList<CTaxBranch>("order by {0}.Code", true);
        }

        public static long GetMaxCode()
        {
            return GetList().Select(x => x.Code).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// The branch named "code - name", or by its code alone.
        /// </summary>
        public static Task<CTaxBranch> GetFromCodeNameAsync(string xCodeName)
        {
            var code = CalrenorOther.Val((xCodeName ?? "").Split('-')[0].Trim());
            return GetAsync<CTaxBranch>(Condition.MakeNumeric("{0}.Code", code));
        }

        public void Validate()
        {
            if (Code <= 0)
                throw new CException("كد شعبه نامشخص است");
            if (CalrenorOther.Empty(Name))
                throw new CException("نام شعبه نامشخص است");
            if (Exist<CTaxBranch>(Condition.Merge(Condition.MakeNumeric("{0}.Code", Code), Condition.MakeNumericNotEqual("{0}", ID))))
                throw new CException("كد شعبه تكراري است");
        }

        public async Task DeleteAsync()
        {
            if ((await ExistAsync<CEmployeeCycle>(Condition.MakeNumeric("{0}.Branch", ID))).Item1)
                throw new CException("شعبه در مشخصات ماهانه پرسنل به كار رفته است");
            Delete();
        }

        public virtual string LogSystem => "WAGE";
        public virtual string LogDocTitle => "شعبه مالياتي";
        public string LogDocDate => null;
        public virtual long LogDocNo => Code;
        public override string LogDescription => Name;
    }
}
