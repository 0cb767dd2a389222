/*
 * Serves location records as a WCF service. It maps Location entities to DTOLocation objects and
 * back with AutoMapper, and commits each write through a unit of work. Reads can return every row,
 * only "Y" rows, or rows matching a search term. When no sort column is given, they put active
 * rows first and then sort by name. Delete keeps the row and marks it inactive along with who
 * disabled it and when.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Activation;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Domain.Entities;
using JALNETRA.Data;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using AutoMapper;
using JALNETRA.DataTransfer.Location;
namespace JALNETRA.Services
{
    /// <summary>
    /// Each call gets a new instance under PerCall, so no repository or unit-of-work state carries
    /// over from one request to the next.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class LocationService : ILocationService
    {
        private readonly ILocationRepository _LocationRepository;
        private readonly IUnitOfWork _unitOfWork;

        public LocationService(IUnitOfWork unitOfWork, ILocationRepository LocationRepository)
        {
            _unitOfWork = unitOfWork;
            _LocationRepository = LocationRepository;
        }


        public LocationService()
        {
            IDatabaseFactory _databaseFactory;
            _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _LocationRepository = new LocationRepository(_databaseFactory);

        }

        public IEnumerable<DTOLocation> GetAll()
        {
            var _model = _LocationRepository.GetAll();
            // The ordering is applied to the entities, and the DTO sequence produced by the mapper
            // follows it.
            var _result = Mapper.Map<IEnumerable<DTOLocation>>(_model.OrderByDescending(a => a.Active).ThenBy(n => n.Name));

            return _result;
        }

        public IEnumerable<DTOLocation> GetAllActive()
        {
            // Matches only an exact "Y". Because every returned row has the same Active value, the
            // first sort key has no effect and the rows come back by Name.
            var _model = _LocationRepository.GetMany(g => g.Active == "Y");
            var _result = Mapper.Map<IEnumerable<DTOLocation>>(_model.OrderByDescending(a => a.Active).ThenBy(n => n.Name));

            return _result;
        }

        public IEnumerable<DTOLocation> GetByTerm(string term, string sortBy, Boolean sortDirection)
        {
            // Searches the location's own fields and its country's name through the Country
            // navigation property. The two daylight-saving dates and the Id are turned into text
            // first, so a partial date or digit string can match.
            var _model = (string.IsNullOrEmpty(term)) ? _LocationRepository.GetAll() : _LocationRepository.GetMany(x => x.Id.ToString().Contains(term) ||
                                                                                                                        x.Name.Contains(term) ||
                                                                                                                        x.Gmt.Contains(term) ||
                                                                                                                        x.State.Contains(term) ||
                                                                                                                        x.DlstStart.ToString().Contains(term) ||
                                                                                                                        x.DlstEnd.ToString().Contains(term) ||
                                                                                                                        x.Country.Name.Contains(term) ||
                                                                                                                        x.Active.Contains(term));

            var _result = Mapper.Map<IEnumerable<DTOLocation>>(_model);
            // Any sortBy other than the empty string, null included, is passed to the string-keyed
            // OrderBy; only "" keeps the active-then-name order.
            if (sortBy != "") { return _result.OrderBy(sortBy, sortDirection); }
            return _result.OrderByDescending(a => a.Active).ThenBy(n => n.Name);
        }

        public DTOLocation Get(int id)
        {
            // Whatever GetById returns for a missing id is passed straight to the mapper.
            var _model = _LocationRepository.GetById(id);
            var _result = Mapper.Map<DTOLocation>(_model);

            return _result;
        }

        public void Add(DTOLocation dtoLocation)
        {
            var _entity = new Location();
            // The freshly created Location is overwritten by the mapper's result before it is
            // added.
            _entity = Mapper.Map<Location>(dtoLocation);

            _LocationRepository.Add(_entity);
            Save();
        }

        /// <summary>
        /// Marks the location inactive instead of removing it. It stamps the given user and the
        /// current local time, then updates and commits.
        /// </summary>
        public void Delete(int id, string user)
        {
            var _entity = _LocationRepository.GetById(id);

            _entity.Active = "N";
            _entity.DisabledBy = user;
            _entity.DisabledAt = DateTime.Now;

            _LocationRepository.Update(_entity);

            Save();
        }

        /// <summary>
        /// Edits by mapping a new entity from the DTO, so the stored row takes all its values from
        /// the DTO instead of being merged with what was loaded.
        /// </summary>
        public void Edit(DTOLocation dtoLocation)
        {
            var _entity = new Location();
            _entity = Mapper.Map<Location>(dtoLocation);

            _LocationRepository.Update(_entity);
            Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
