using Application.Persistence.Repositories;
using NHibernate;
using NHibernate.Criterion;
using NPersistence.Domain;
using NPersistence.Ado.Extensions;
using Domain.Person.Real;
using Resources;
using Domain.Good.Objective;
using Domain.Good.Generic.SalePriceStatus.Info;
using Domain.Good.Complex;
using Domain.Good.Generic.Discount;
using Domain.Good.Generic.Property.Status.Info;
using Domain.Inventory.SalePoint;
using Domain.Good.Generic.PropertyCommodity;
using Domain.Good.Generic.PropertyService;
using Domain.Contract.FinancialServiceContract;
using Domain.Market.MarketContract;
using Domain.Good.Generic.Property.Status.Base;
using Domain.Person.Base;
using Domain.Asset.ObjectiveAsset;
using Domain.Common.Unit;
using Persistence.GoodModule.SubCategoryTreeTypes;
using Solvorio.WebData.Factories;
using Solvorio.TaxGov.StateOrg.Finance.Property;
using Domain.Common.Ownership;

namespace Solvorio.WebData.Repositories
{
    public partial class GoodRepository: IGoodRepository 
    {
        /// <summary>
        /// This partial holds only the injected dependencies; both fields are set once in the
        /// constructor and never reassigned here, so other parts of the class share the same
        /// instances.
        /// </summary>
        private readonly IWebTreeTypeFactory _webTreeTypeFactory;
        /// <summary>
        /// The null initializer is always overwritten by the constructor, which stores whatever it
        /// receives without checking it.
        /// </summary>
        private readonly IPersonRepository _personRepository= null;

        /// <summary>
        /// Both arguments are stored as passed; a null here surfaces only when a member uses it.
        /// </summary>
        public GoodRepository(IPersonRepository personRepository, IWebTreeTypeFactory webTreeTypeFactory)
        {
            _personRepository = personRepository;
            _webTreeTypeFactory = webTreeTypeFactory;
        }
    }
}
