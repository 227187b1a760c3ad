/*
 * Part of a partial repository class whose constructor takes a person repository and a tree-type
 * factory and keeps both in read-only fields.
 */
using NHibernate;
using NHibernate.Criterion;
using Solvorio.WebData.Factories;

namespace Solvorio.WebData.Repositories
{
    public partial class GoodRepository: IGoodRepository 
    {
        private readonly IWebTreeTypeFactory _webTreeTypeFactory;
        private readonly IPersonRepository _personRepository= null;

        /// <summary>
        /// Neither argument is checked, so a null argument is stored in its field as given.
        /// </summary>
        public GoodRepository(IPersonRepository personRepository, IWebTreeTypeFactory webTreeTypeFactory)
        {
            _personRepository = personRepository;
            _webTreeTypeFactory = webTreeTypeFactory;
        }
    }
}
