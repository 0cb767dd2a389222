/*
 * Exposes system type records as DTOSystemType objects and copies fields by hand in both
 * directions. There is no AutoMapper and no service attributes here. Reads return all types, only
 * active ones, or those matching a term. Writes go to the repository and are committed at once
 * through the unit of work. Unlike the country and location services, Delete removes the entity
 * through the repository instead of flagging it inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using JALNETRA.Data.Infrastructure;
using AutoMapper;
using JALNETRA.DataTransfer.SystemType;
using JALNETRA.Data;

namespace JALNETRA.Services
{
    public class SystemTypeService : ISystemTypeService
    {
        private readonly ISystemTypeRepository _SystemTypeRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Takes the unit of work and the repository from the caller; the parameterless constructor
        /// below builds both from one DatabaseFactory.
        /// </summary>
        public SystemTypeService(IUnitOfWork unitOfWork, ISystemTypeRepository SystemTypeRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemTypeRepository = SystemTypeRepository;
        }

        public SystemTypeService()
        {
            IDatabaseFactory _databaseFactory;
            _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _SystemTypeRepository = new SystemTypeRepository(_databaseFactory);

        }

        public IEnumerable<DTOSystemType> GetAll()
        {
            // Orders by Title only, so active and inactive types are mixed, unlike the default
            // order of GetByTerm.
            var _result = _SystemTypeRepository.GetAll().Select(x => new DTOSystemType
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            }).OrderBy(o => o.Title);

            return _result;
        }

        public IEnumerable<DTOSystemType> GetAllActives()
        {
            // Convert.ToChar('Y').ToString() is just the string "Y", and the lambda captures it
            // for the filter.
            var _active = Convert.ToChar('Y').ToString();
            var _result = _SystemTypeRepository.GetMany(x => x.Active == _active).Select(x => new DTOSystemType
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            }).OrderBy(o => o.Title);

            return _result;
        }

        public IEnumerable<DTOSystemType> GetByTerm(string term, string sortBy, Boolean sortDirection)
        {
            // A null or empty term returns every type. Otherwise the term is matched against
            // Title, Description, Active and the Id as text, so "1" matches ids 1, 10 and 21.
            var _model = (string.IsNullOrEmpty(term)) ? _SystemTypeRepository.GetAll() : _SystemTypeRepository.GetMany(x => x.Title.Contains(term) || 
                                                                                                                            x.Id.ToString().Contains(term) ||
                                                                                                                            x.Active.Contains(term)||
                                                                                                                            x.Description.Contains(term));

            var _result = _model.Select(x => new DTOSystemType
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            });

            // Sorting runs on the projected DTOs. A non-empty sortBy (null counts as non-empty)
            // replaces the default order; otherwise rows with "Y" come first, then by Title.
            if (sortBy != "") { return _result.OrderBy(sortBy, sortDirection); }

            return _result.OrderByDescending(x => x.Active).ThenBy(t => t.Title);
        }

        public DTOSystemType Get(int id)
        {
            // Fields are read from the looked-up entity with no null check before the DTO is
            // built.
            var x = _SystemTypeRepository.GetById(id);

            return new DTOSystemType
            {
                Id = x.Id,
                Title = x.Title,
                Description = x.Description,
                Active = x.Active,
                CreatedBy = x.CreatedBy,
                CreatedAt = x.CreatedAt,
                DisabledBy = x.DisabledBy,
                DisabledAt = x.DisabledAt
            };
        }

        /// <summary>
        /// Copies the Id from the DTO as well, so the stored key is whatever the caller supplies.
        /// </summary>
        public void Add(DTOSystemType dtoSystemType)
        {
            SystemType _entity = new SystemType
            {
                Id = dtoSystemType.Id,
                Title = dtoSystemType.Title,
                Description = dtoSystemType.Description,
                Active = dtoSystemType.Active,
                CreatedBy = dtoSystemType.CreatedBy,
                CreatedAt = dtoSystemType.CreatedAt,
                DisabledBy = dtoSystemType.DisabledBy,
                DisabledAt = dtoSystemType.DisabledAt
            };

            _SystemTypeRepository.Add(_entity);
            Save();
        }

        /// <summary>
        /// Passes the found entity to the repository's Delete, which is a removal rather than the
        /// Active flag change used for countries and locations, and then commits.
        /// </summary>
        public void Delete(int id)
        {
            SystemType _entity = _SystemTypeRepository.GetById(id);
            _SystemTypeRepository.Delete(_entity);

            Save();
        }

        public void Edit(DTOSystemType dtoSystemType)
        {
            // Builds a new entity from the DTO instead of loading the stored one; Update then
            // writes these values, including the created and disabled stamps the caller sent.
            SystemType _entity = new SystemType
            {
                Id = dtoSystemType.Id,
                Title = dtoSystemType.Title,
                Description = dtoSystemType.Description,
                Active = dtoSystemType.Active,
                CreatedBy = dtoSystemType.CreatedBy,
                CreatedAt = dtoSystemType.CreatedAt,
                DisabledBy = dtoSystemType.DisabledBy,
                DisabledAt = dtoSystemType.DisabledAt
            };

            _SystemTypeRepository.Update(_entity);
            Save();
        }

        /// <summary>
        /// Each write method calls this right after its repository call, so every Add, Edit or
        /// Delete is committed separately.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }
    }
}
