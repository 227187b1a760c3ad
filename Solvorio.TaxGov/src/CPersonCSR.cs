/*
 * Holds a CSR text for a person with its public and private keys, plus a CertId derived from the
 * private key, and links it to the tax memories that use it. Assigning PrivateKey recomputes
 * CertId at once, which is why CertId has no public setter. OnValidate adds one message per empty
 * field rather than stopping at the first. Two static queries return flattened rows newest ID
 * first: one counts tax memories per CSR and can be narrowed to a login through GetUserCondition,
 * the other feeds a picker.
 */
using Solvorio.Common;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.TaxGov
{
    public class CPersonCSR : CPersistable, ILoggable
    {
        private string _privateKey;

        /// <summary>
        /// Starts TaxMemories as an empty set so callers can add memories without a null check;
        /// PrivateKey, and therefore CertId, stay unset until assigned.
        /// </summary>
        public static CPersonCSR New()
        {
            return new CPersonCSR()
            {
                TaxMemories = new BindingSet<CTaxMemory>(),
            };
        }

        public string CertId { get; private set; }
        public Kernel.IPerson Person { get; set; }
        public string CSR { get; set; }
        public string PrivateKey
        {
            get => _privateKey;
            // Every assignment, including null or empty, reruns UpdateCertIdFromPrivateKey, so
            // CertId always follows the latest key value.
            set
            {
                _privateKey = value;
                UpdateCertIdFromPrivateKey();
            }
        }
        public string PublicKey { get; set; }
        public ISet<CTaxMemory> TaxMemories { get; set; }

        /// <summary>
        /// The Person-based properties fall back to 0 or an empty string when no person is linked.
        /// </summary>
        public int PersonId => Person?.ID ?? 0;
        public string PersonName => Person?.Name ?? "";
        public string PersonEconomicalCode => Person?.EconomicalCode ?? "";
        public string PersonSSN => Person?.SSN ?? "";

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            if (CSR.Empty())
            {
                AddValidationException("گواهی امضاء نمی‌تواند خالی باشد");
            }

            if (PublicKey.Empty())
            {
                AddValidationException("کلید عمومی نمی‌تواند خالی باشد.");
            }

            if (PrivateKey.Empty())
            {
                AddValidationException("کلید خصوصی نمی‌تواند خالی باشد.");
            }

            if (CertId.Empty())
            {
                AddValidationException("شناسه گواهی امضاء نمی‌تواند خالی باشد.");
            }
        }

        /// <summary>
        /// Keeps at most the last 20 characters of the key: a 30-character key gives characters 10
        /// to 29, and a 12-character key is used whole. A null or empty key yields a new random
        /// GUID string, so each such assignment produces a different CertId.
        /// </summary>
        private void UpdateCertIdFromPrivateKey()
        {
            CertId = string.IsNullOrEmpty(_privateKey) ? Guid.NewGuid().ToString() : (_privateKey.Length <= 20 ? _privateKey : _privateKey.Substring(_privateKey.Length - 20));
        }

        /// <summary>
        /// Returns an equality filter on the alias's LoginName against the given user, or the
        /// current user when none is passed, but only when AccessMgr.UseMarketAsVasetUserIsTaxPayer
        /// is set; otherwise it returns an empty string, meaning no filter.
        /// </summary>
        public static string GetUserCondition(string alias = "{0}", IUser user = null)
        {
            if (AccessControl.AccessMgr.UseMarketAsVasetUserIsTaxPayer)
            {
                return Condition.Make(alias + ".LoginName", (user ?? UserInfo.Current)?.LoginName);
            }

            return "";
        }

        public async static Task<IList<CPersonCsrDto>> GetListAsync()
        {
            // The filter text is placed straight in front of the GROUP BY text, so an empty
            // condition leaves the grouped query unfiltered.
            var condition = GetUserCondition("p");

            // The query runs over tax memories with a RIGHT JOIN to the CSR, so a CSR with no
            // memory still gets a row, and COUNT over the memory's CSR link gives 0 for it; the
            // LEFT JOIN keeps CSRs that have no person.
            var csrList = await GetListAsync<object[], CTaxMemory>(new QueryParam
            {
                Select = "pc.ID, pc.CertId, p.ID, p.Name, p.SSN, p.EconomicalCode, COUNT({0}.PersonCSR)",
                Join = @"RIGHT JOIN {0}.PersonCSR pc LEFT JOIN pc.Person p",
                Condition = condition + @"GROUP BY pc.ID, pc.CertId, p.ID, p.Name, p.SSN, p.EconomicalCode
                                        ORDER BY pc.ID DESC"
            });

            // Columns are read by position in the order of the Select list above, so the two must
            // be changed together.
            return csrList.Count() == 0
                ? new List<CPersonCsrDto>()
                : csrList.Select(objs => new CPersonCsrDto
                {
                    Id = Convert.ToInt32(objs[0]),
                    CertId = Convert.ToString(objs[1]),
                    PersonId = Convert.ToInt32(objs[2]),
                    PersonName = Convert.ToString(objs[3]),
                    SSN = Convert.ToString(objs[4]),
                    EconomicalCode = Convert.ToString(objs[5]),
                    TaxMemoryCount = Convert.ToInt32(objs[6])
                })
                .ToList();
        }

        public async static Task<IList<ViewModel>> GetPickerListAsync()
        {
            // Unlike GetListAsync, this applies no user filter and reads CSRs directly, keeping
            // those without a person through the LEFT JOIN.
            var csrList = await GetListAsync<object[], CPersonCSR>(new QueryParam
            {
                Select = "{0}.ID, {0}.CertId, p.ID, p.Name, p.SSN, p.EconomicalCode",
                Join = @"LEFT JOIN {0}.Person p",
                Condition = "ORDER BY {0}.ID DESC"
            });

            return csrList.Select(obj =>
            {
                var viewModel = new ViewModel();
                viewModel.Add("ID", Convert.ToInt32(obj[0]));
                viewModel.Add("CertId", Convert.ToString(obj[1]));
                // PersonId is filled from column 2, the person ID, or 0 when there is no person.
                viewModel.Add("PersonId", Convert.ToInt32(obj[2]));
                viewModel.Add("PersonName", Convert.ToString(obj[3]));
                viewModel.Add("PersonSSN", Convert.ToString(obj[4]));
                viewModel.Add("PersonEconomicalCode", Convert.ToString(obj[5]));
                return viewModel;
            }).ToList();
        }

        public virtual string LogSystem
        {
            get { return "TaxGov"; }
        }

        public virtual string LogDocTitle
        {
            get
            {
                return "گواهی امضاء";
            }
        }

        public string LogDocDate
        {
            get
            {
                return null;
            }
        }

        public virtual long LogDocNo
        {
            get { return this.ID; }
        }

        public override string LogDescription
        {
            get
            {
                return null;
            }
        }
    }

    /// <summary>
    /// One row of GetListAsync; TaxMemoryCount is the number of tax memories that reference the
    /// CSR.
    /// </summary>
    public class CPersonCsrDto
    {
        public int Id { get; set; }
        public string CertId { get; set; }
        public string PersonName { get; set; }
        public string SSN { get; set; }
        public string EconomicalCode { get; set; }
        public int TaxMemoryCount { get; set; }
        public int PersonId { get; set; }
    }
}
