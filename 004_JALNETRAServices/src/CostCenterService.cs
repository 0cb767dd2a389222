/*
 * Exposes cost center records as a WCF service. Reads come from the repository, are sorted with
 * LINQ and mapped to DTOCostCenter with AutoMapper. Add, Edit and Delete change entities through
 * the repository and then commit through the unit of work in Save. Deletion is soft: the row
 * stays, marked inactive with who disabled it and when.
 */
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using AutoMapper;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.CostCenter;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using JALNETRA.Services.Mappings;
namespace JALNETRA.Services
{
     /// <summary>
     /// PerCall gives every call its own instance, so the repository and unit-of-work fields are
     /// not shared between requests even with ConcurrencyMode Multiple.
     /// </summary>
     [AutomapServiceBehaviorAttribute]
     [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
     [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CostCenterService : ICostCenterService
    {
        #region Members
        private readonly ICostCenterRepository _CostCenterRepository;
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Ctor
        public CostCenterService(IUnitOfWork unitOfWork, ICostCenterRepository CostCenterRepository)
        {
            _unitOfWork = unitOfWork;
            _CostCenterRepository = CostCenterRepository;
        }

        public CostCenterService()
        {
            // One factory instance is handed to both the unit of work and the repository, so both
            // work from the same factory.
            var database = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(database);
            _CostCenterRepository = new CostCenterRepository(database);            
        }
        #endregion

        #region Get Methods

        public IEnumerable<DTOCostCenter> GetAll()
        {
            // Sorting Active descending puts "Y" rows before "N" rows because 'Y' orders after
            // 'N'; ties are then ordered by Name.
            return Mapper.Map<IEnumerable<DTOCostCenter>>
                (_CostCenterRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Name));
        }

        /// <summary>
        /// Leaves out the given entry and all its descendants, for example when offering parent
        /// choices.
        /// </summary>
        public IEnumerable<DTOCostCenter> GetAllExcept(string id)
        {
            // The lambda returns the direct children of one parent id, which is how
            // GetDescendantIds is given each level of the tree to look up.
            List<string> descendantIds = DataExtensions.GetDescendantIds(id, parentId => _CostCenterRepository.GetMany(p => p.ParentId == parentId).Select(p => p.Id));
            // The filter drops the entry itself, its direct children and every id collected in
            // descendantIds.
            return Mapper.Map<IEnumerable<DTOCostCenter>>
                (_CostCenterRepository.GetMany(x => x.Id != id && x.ParentId != id && !descendantIds.Contains(x.Id)).OrderByDescending(a => a.Active).ThenBy(t => t.Name));
        }

        public IEnumerable<DTOCostCenter> GetAllActive()
        {
            // Every row here has Active "Y", so the final order comes down to Name.
            return Mapper.Map<IEnumerable<DTOCostCenter>>
                (_CostCenterRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Name));
        }

        public IEnumerable<DTOCostCenter> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns every row; otherwise a row matches when the term is a
            // substring of Id, Name, Purpose or Active, so a term of "Y" also matches every active
            // row.
            var items = Mapper.Map<IEnumerable<DTOCostCenter>>(string.IsNullOrEmpty(term) ? 
                _CostCenterRepository.GetAll() : 
                _CostCenterRepository.GetMany(x => x.Id.Contains(term) || x.Name.Contains(term) || x.Purpose.Contains(term) || x.Active.Contains(term)));

            // An empty sortBy falls back to active-first, then by Name; any other value is passed
            // on with sortDirection to the OrderBy overload that takes a property name.
            return sortBy != "" ? items.OrderBy(sortBy, sortDirection) :
                items.OrderByDescending(x => x.Active).ThenBy(x => x.Name);

        }

        public DTOCostCenter Get(string id)
        {
            return Mapper.Map<DTOCostCenter>(_CostCenterRepository.GetById(id));
        }

        #endregion

        #region Edit Methods
        public void Add(DTOCostCenter dtoCostCenter)
        {
            //map to entity
            var entity = new Domain.Entities.CostCenter();
            entity = Mapper.Map<Domain.Entities.CostCenter>(dtoCostCenter);
            _CostCenterRepository.Add(entity);
            Save();
        }

        public void Delete(string id, string user)
        {
            // Active becomes "N" and the disabling time and user are stored, then the change is
            // committed.
            var entity = _CostCenterRepository.GetById(id);
            entity.Active = 'N'.ToString();
            entity.DisabledAt = System.DateTime.Now;
            entity.DisabledBy = user;
            _CostCenterRepository.Update(entity);
            Save();
        }

        public void Edit(DTOCostCenter dtoCostCenter)
        {
            //map to entity
            var entity = new Domain.Entities.CostCenter();
            entity = Mapper.Map<Domain.Entities.CostCenter>(dtoCostCenter);
            _CostCenterRepository.Update(entity);
            Save();
        }
        #endregion

        #region Save
        /// <summary>
        /// Each edit method calls this right after its repository change, so every change is
        /// committed at once.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
        #endregion

        #region private Methods
        private void Inactive(Domain.Entities.CostCenter entity, string systemUserLogin)
        {
            const char inctiveValue = 'N';
            entity.DisabledAt = null;
            entity.DisabledBy = string.Empty;
            if (entity.Active == inctiveValue.ToString())
            {
                entity.Active = inctiveValue.ToString();
                entity.DisabledAt = System.DateTime.Now;
                entity.DisabledBy = systemUserLogin;
            }
        }
        #endregion
    }
}
