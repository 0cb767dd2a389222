/*
 * Serves test status records through a per-call WCF service, mapping between DTOs and entities
 * with AutoMapper and committing each write through the unit of work. Active is a "Y"/"N" string,
 * and the lists put active statuses first, then order them by Title. Deleting sets Active to "N"
 * and records who disabled the status and when, instead of removing the row.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.ServiceModel;
using System.Web.Mvc;
using AutoMapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Services.Mappings;
using JALNETRA.DataTransfer.TestStatus;
using JALNETRA.Domain.Entities;
using JALNETRA.Data.Repositories;
using System.ServiceModel.Activation;
using JALNETRA.Data;

namespace JALNETRA.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [AutomapServiceBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestStatusService : ITestStatusService
    {
        #region Initializaion
        private readonly ITestStatusRepository _TestStatusRepository;
        private readonly IUnitOfWork _unitOfWork;
        public TestStatusService(IUnitOfWork unitOfWork, ITestStatusRepository TestStatusRepository)
        {
            _unitOfWork = unitOfWork;
            _TestStatusRepository = TestStatusRepository;
        }
        public TestStatusService()
        {
            // Used when WCF creates the instance; the unit of work and the repository share one
            // DatabaseFactory.
            IDatabaseFactory dbfactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbfactory);
            _TestStatusRepository = new TestStatusRepository(dbfactory);
        }
        #endregion


        public IEnumerable<DTOTestStatus> GetAll()
        {
            // Sorting the string in descending order puts "Y" before "N". For example, statuses
            // (N, Alpha), (Y, Beta), (Y, Alpha) come out as (Y, Alpha), (Y, Beta), (N, Alpha).
            return Mapper.Map<IEnumerable<DTOTestStatus>>(_TestStatusRepository.GetAll().OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }
        public IEnumerable<DTOTestStatus> GetAllActive()
        {
            // Returns only rows whose Active is exactly "Y", sorted by Title.
            return Mapper.Map<IEnumerable<DTOTestStatus>>(_TestStatusRepository.GetMany(g => g.Active == "Y").OrderByDescending(a => a.Active).ThenBy(t => t.Title));
        }
        public IEnumerable<DTOTestStatus> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term skips the Title/Description filter. With an empty sortBy, the
            // result uses the same active-first, then Title order as GetAll; any other sortBy is
            // passed to the OrderBy extension together with sortDirection.
            var list = (Mapper.Map<IEnumerable<DTOTestStatus>>(string.IsNullOrEmpty(term) ? _TestStatusRepository.GetAll() :
                                                                                                            _TestStatusRepository.GetMany(x => (x.Title.Contains(term)
                                                                                                                                                         || x.Description.Contains(term))
                                                                                                                                                )));
            if (sortBy != "")
                return list.OrderBy(sortBy, sortDirection);
            else
                return list.OrderByDescending(a => a.Active).ThenBy(t => t.Title);

        }

        public DTOTestStatus Get(int id)
        {
            return Mapper.Map<DTOTestStatus>(_TestStatusRepository.GetById(id));
        }

        public void Add(DTOTestStatus dtoTestStatus)
        {
            TestStatus TestStatus = new TestStatus();
            TestStatus = Mapper.Map<TestStatus>(dtoTestStatus);
            _TestStatusRepository.Add(TestStatus);
            Save();
        }

        /// <summary>
        /// The status stays in the table, so GetAll still lists it after the active ones, while
        /// GetAllActive leaves it out.
        /// </summary>
        public void Delete(int id, string user)
        {
            TestStatus TestStatus = _TestStatusRepository.GetById(id);
            TestStatus.Active = "N";
            TestStatus.DisabledBy = user;
            // DisabledAt takes the server's local time.
            TestStatus.DisabledAt = DateTime.Now;
            _TestStatusRepository.Update(TestStatus);
            Save();
        }

        public void Edit(DTOTestStatus dtoTestStatus)
        {
            TestStatus TestStatus = new TestStatus();
            // The DTO is mapped to a new entity and passed to Update, so the values written are
            // the ones the DTO carries after mapping.
            TestStatus = Mapper.Map<TestStatus>(dtoTestStatus);
            _TestStatusRepository.Update(TestStatus);
            Save();
        }

        public void Save()
        {
            _unitOfWork.Commit();
        }

    }


}
