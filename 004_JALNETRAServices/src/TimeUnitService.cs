/*
 * Serves time units to WCF callers: sorted lists, term search, lookup by id, and add, edit and
 * deactivate operations that each end by committing the unit of work. Active holds the string "Y"
 * or "N". Delete only flags a unit as inactive, so the row stays in GetAll and GetByTerm results.
 */
using JALNETRA.DataTransfer.TimeUnit;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Services.Mappings;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using System;
using AutoMapper;
using System.Linq.Expressions;
using LinqKit;




namespace JALNETRA.Services
{
    /// <summary>
    /// PerCall gives each request a new instance, and with the parameterless constructor that also
    /// means a new DatabaseFactory.
    /// </summary>
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class TimeUnitService : ITimeUnitService
    {
        readonly ITimeUnitRepository _TimeUnitRepository;
        readonly IUnitOfWork _unitOfWork;

        public TimeUnitService(IUnitOfWork unitOfWork, ITimeUnitRepository TimeUnitRepository)
        {
            _unitOfWork = unitOfWork;
            _TimeUnitRepository = TimeUnitRepository;
            
        }
        public TimeUnitService()
        {
            var factory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(factory);
            _TimeUnitRepository = new TimeUnitRepository(factory);
        }

        public IEnumerable<DTOTimeUnit> GetAll()
        {
            // "Y" sorts after "N", so descending order lists active units first, with ties ordered
            // by Title.
            var TimeUnitBD = _TimeUnitRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title);

            return Mapper.Map<IEnumerable<DTOTimeUnit>>(TimeUnitBD);
        }



        public IEnumerable<DTOTimeUnit> GetAllActive()
        {
            // Every row kept here is "Y", so the Active ordering has no effect and rows end up
            // ordered by Title.
            var TimeUnitBD = _TimeUnitRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Title);
            return Mapper.Map<IEnumerable<DTOTimeUnit>>(TimeUnitBD);
        }

        public IEnumerable<DTOTimeUnit> GetByTerm(string term,string sortBy, bool sortDirection)
        {
            // A null or empty term returns all units. Otherwise a unit matches when its Title or
            // Description contains the term.
            var TimeUnitBD = string.IsNullOrEmpty(term) ? _TimeUnitRepository.GetAll() : _TimeUnitRepository.GetMany(x => x.Title.Contains(term) || x.Description.Contains(term));

            IEnumerable<DTOTimeUnit> result = Mapper.Map<IEnumerable<DTOTimeUnit>>(TimeUnitBD);
            // Sorting is applied to the mapped DTOs. A non-empty sortBy goes to the string-based
            // OrderBy; otherwise the order is active first, then by title.
            if (sortBy != "")
            {
                return result.OrderBy(sortBy, sortDirection);
            }
            else
            {
                return result.OrderByDescending(a => a.Active).ThenBy(t => t.Title);
            }
        }



        public DTOTimeUnit Get(int id)
        {
            
            var TimeUnitBD = _TimeUnitRepository.GetById(id);

            DTOTimeUnit dtoTimeUnit = Mapper.Map<DTOTimeUnit>(TimeUnitBD);

            return dtoTimeUnit;
        }

        public void Add(DTOTimeUnit dtoTimeUnit)
        {
            //Insertar en el repo de TimeUnit
             var TimeUnit = new Domain.Entities.TimeUnit();
            TimeUnit = Mapper.Map<Domain.Entities.TimeUnit>(dtoTimeUnit);

            _TimeUnitRepository.Add(TimeUnit);
           

                Save();
        }

       


        public void Delete(int id, string user)
        {

            //Desactivar la unidad de tiempo
            var TimeUnit = _TimeUnitRepository.GetById(id);
            
            // Marks the unit disabled, records the user and the local time, and keeps the row.
            TimeUnit.Active = "N";
            TimeUnit.DisabledBy = user; //userid
            TimeUnit.DsabledAt = DateTime.Now;

            _TimeUnitRepository.Update(TimeUnit);
            Save();
        }

        public void Edit(DTOTimeUnit dtoTimeUnit)
        {
           
            //Modificar la unidad de tiempo
            var TimeUnit = new Domain.Entities.TimeUnit();
            // The entity is built entirely from the DTO, so any field the mapping leaves unset is
            // sent to Update as its default.
            TimeUnit = Mapper.Map<Domain.Entities.TimeUnit>(dtoTimeUnit);

            _TimeUnitRepository.Update(TimeUnit);
            Save();
        }




        public void Save()
        {
            _unitOfWork.Commit();
        }


    }
}
