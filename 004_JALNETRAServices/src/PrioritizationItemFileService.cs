/*
 * Holds the state for PrioritizationItemFileService, whose operations are in a second partial
 * declaration: a repository for live files, one for closed files, and a unit of work whose Commit
 * saves both. Each constructor puts all three on one database factory, which lets DeleteFile
 * archive a file and remove it in a single commit.
 */
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Services
{
    public partial class PrioritizationItemFileService : IPrioritizationItemFileService
    {
        private readonly IPrioritizationItemFileRepository _PrioritizationItemFileRepository;
        private readonly IClosedPrioritizationItemFileRepository _ClosedPrioritizationItemFileRepository;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Injection constructor. The closed-file repository is built on the unit of work's factory,
        /// so Save commits what it changes.
        /// </summary>
        public PrioritizationItemFileService(IUnitOfWork unitOfWork, IPrioritizationItemFileRepository PrioritizationItemFileRepository)
        {
            this._unitOfWork = unitOfWork;
            this._PrioritizationItemFileRepository = PrioritizationItemFileRepository;
            IDatabaseFactory df = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._ClosedPrioritizationItemFileRepository = new ClosedPrioritizationItemFileRepository(df);
        }

        /// <summary>
        /// Used when the host creates the service without injection.
        /// </summary>
        public PrioritizationItemFileService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(df);
            this._PrioritizationItemFileRepository = new PrioritizationItemFileRepository(df);
            this._ClosedPrioritizationItemFileRepository = new ClosedPrioritizationItemFileRepository(df);
        }
    }
}
