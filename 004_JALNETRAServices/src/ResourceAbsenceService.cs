/*
 * Serves resource absences through a per-call WCF service. Reads map repository entities to DTOs
 * with AutoMapper, while writes map DTOs to entities and commit through the unit of work. Delete
 * only stamps DisabledBy and DisabledAt. GetByTerm lists one resource's absences, and
 * CheckResourcePeriodDates tells a caller whether a proposed absence collides with that resource's
 * other absences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALNETRA.Data.Infrastructure;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.ResourceAbsence;
using JALNETRA.Domain.Entities;
using JALNETRA.Services.Mappings;
using AutoMapper;
using JALNETRA.Data.Repositories;
using System.ServiceModel.Activation;
using Newtonsoft.Json;
using JALNETRA.Data;
using System.Linq.Expressions;

namespace JALNETRA.Services
{
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ResourceAbsenceService : IResourceAbsenceService
    {
        private readonly IResourceAbsenceRepository _ResourceAbsenceRepository;
        private readonly IUnitOfWork _unitOfWork;


        #region Constructors

        public ResourceAbsenceService(IUnitOfWork unitOfWork, IResourceAbsenceRepository ResourceAbsenceRepository)
        {
            _unitOfWork = unitOfWork;
            _ResourceAbsenceRepository = ResourceAbsenceRepository;
        }


        public ResourceAbsenceService()
        {
            // The unit of work and the repository are built from the same new factory.
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _ResourceAbsenceRepository = new ResourceAbsenceRepository(databaseFactory);
        }

        #endregion //Constructors

        #region Interface Implementation


        public IEnumerable<DTOResourceAbsence> GetAll()
        {
            return Mapper.Map<IEnumerable<DTOResourceAbsence>>(_ResourceAbsenceRepository.GetAll());
        }

        public IEnumerable<DTOResourceAbsence> GetAllActive()
        {
            return Mapper.Map<IEnumerable<DTOResourceAbsence>>(_ResourceAbsenceRepository.GetMany(g => g.DisabledAt == null));
        }

        /// <summary>
        /// Only absences with the given resourceId are returned, disabled ones included. A
        /// non-empty term matches the text form of StartDate or EndDate, or the Note. Without a
        /// sortBy value, the latest start date comes first.
        /// </summary>
        public IEnumerable<DTOResourceAbsence> GetByTerm(string term, string sortBy, bool sortDirection, string resourceId)
        {
            var resource = Mapper.Map<IEnumerable<DTOResourceAbsence>>(

                                string.IsNullOrEmpty(term) ?
                                _ResourceAbsenceRepository.GetMany(x => x.ResourceId == resourceId) :
                                _ResourceAbsenceRepository
                                .GetMany(x => x.ResourceId == resourceId && (
                                                                 x.StartDate.ToString().Contains(term)
                                              || x.EndDate.ToString().Contains(term)
                                              || x.Note.Contains(term)
                                              )
                             )


                                );

            if (sortBy != "")
            {
                return resource.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return resource.OrderByDescending(o => o.StartDate);
            }

        }

        public DTOResourceAbsence Get(int id)
        {
            return Mapper.Map<DTOResourceAbsence>(_ResourceAbsenceRepository.GetById(id));
        }


        public void Add(DTOResourceAbsence dtoResourceAbsence)
        {
            ResourceAbsence ResourceAbsence = new ResourceAbsence();
            ResourceAbsence = Mapper.Map<ResourceAbsence>(dtoResourceAbsence);
            _ResourceAbsenceRepository.Add(ResourceAbsence);
            this.Save();
        }

        /// <summary>
        /// This is a soft delete: the row stays, stamped with the user and the local time, so
        /// GetAllActive drops it but GetAll and GetByTerm still return it.
        /// </summary>
        public void Delete(int id, string user)
        {
            ResourceAbsence _ResourceAbsence = _ResourceAbsenceRepository.GetById(id);

            _ResourceAbsence.DisabledBy = user;
            _ResourceAbsence.DisabledAt = DateTime.Now;

            _ResourceAbsenceRepository.Update(_ResourceAbsence);
            this.Save();
        }

        public void Edit(DTOResourceAbsence dtoResourceAbsence)
        {
            // The entity is mapped from the DTO rather than loaded, so the update carries only
            // what the caller sent.
            ResourceAbsence ResourceAbsence = new ResourceAbsence();
            ResourceAbsence = Mapper.Map<ResourceAbsence>(dtoResourceAbsence);
            _ResourceAbsenceRepository.Update(ResourceAbsence);
            this.Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Each row of the repository view is serialized to a JSON string with Newtonsoft.Json.
        /// ToList runs the query and the serialization before returning.
        /// </summary>
        public IEnumerable<string> GetResourceAbsenceView()
        {
            return _ResourceAbsenceRepository.GetResourceAbsenceView()
                                 .Select(x => new System.Text.StringBuilder(Newtonsoft.Json.JsonConvert.SerializeObject(x)).ToString())
                                 .ToList();
        }

        /// <summary>
        /// Returns false when the proposed range shares a boundary date with, or overlaps, another
        /// absence of the same resource. The row's own Id is excluded so an edited absence does not
        /// clash with its stored copy. For example, with an existing absence from 10 to 15, a new
        /// 12 to 20 fails the third check (10 &lt; 12 and 15 &gt; 12), 15 to 20 fails the second,
        /// and 16 to 20 passes all five.
        /// </summary>
        public bool CheckResourcePeriodDates(DTOResourceAbsence ResourceAbsence)
        {
            var resource = _ResourceAbsenceRepository.GetMany(x => x.ResourceId == ResourceAbsence.ResourceId && x.Id != ResourceAbsence.Id);

            if (resource.Any(x => x.StartDate == ResourceAbsence.StartDate || x.EndDate == ResourceAbsence.StartDate))
                return false;

            if (resource.Any(x => x.StartDate == ResourceAbsence.EndDate || x.EndDate == ResourceAbsence.EndDate))
                return false;

            if (resource.Any(x => x.StartDate < ResourceAbsence.StartDate && x.EndDate > ResourceAbsence.StartDate))
                return false;

            if (resource.Any(x => x.StartDate < ResourceAbsence.EndDate && x.EndDate > ResourceAbsence.EndDate))
                return false;

            // This catches an existing absence lying wholly inside the new range. For example, an
            // existing 12 to 14 against a new 10 to 20 passes every earlier check.
            if (resource.Any(x => x.StartDate > ResourceAbsence.StartDate && x.EndDate < ResourceAbsence.EndDate))
                return false;

            return true;
        }




        #endregion // Interface Implementation
    }
}
