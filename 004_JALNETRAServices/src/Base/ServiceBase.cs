/*
 * Gives derived services shared helpers that convert the estimated work of a project step or a
 * step resource between the record's own time unit and hours. Each helper loads the TimeUnit by id
 * and looks for a conversion row that links it to the unit titled "Hour". It then multiplies by
 * that row's Factor. When no such row exists, the value is copied over unchanged. The constructor
 * passes one DatabaseFactory instance to the unit of work and to every repository it creates.
 */
using System.Linq;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;


namespace JALNETRA.Services.Base
{
    public abstract class ServiceBase
    {

        private readonly ITimeUnitRepository _TimeUnitRepository;
        private readonly IProjectStepResourceRepository _ProjectStepResourceRepository;
        private readonly IProjectStepRepository _ProjectStepRepository;

        private readonly IUnitOfWork _unitOfWork;

        public ServiceBase()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();

            this._unitOfWork = new UnitOfWork(databaseFactory);
            this._TimeUnitRepository = new TimeUnitRepository(databaseFactory);
            this._ProjectStepRepository = new ProjectStepRepository(databaseFactory);
            this._ProjectStepResourceRepository = new ProjectStepResourceRepository(databaseFactory);
        }
        #region Private Methods

        /// <summary>
        /// Walks the conversions whose source is the given unit and returns the first one whose
        /// target unit's Title is exactly "Hour", or null when there is none.
        /// </summary>
        protected TimeUnitConversion GetTimeUnitConversionToHour(int timeUnitId)
        {
            return _TimeUnitRepository.GetById(timeUnitId).TimeUnitConversion_FromTimeUnitId.FirstOrDefault(x => x.TimeUnit_ToTimeUnitId.Title == "Hour");
        }

        /// <summary>
        /// Mirror of GetTimeUnitConversionToHour: it walks the conversions whose target is the
        /// given unit and picks the first one whose source is titled "Hour".
        /// </summary>
        protected TimeUnitConversion GetTimeUnitConversionFromHour(int timeUnitId)
        {
            return _TimeUnitRepository.GetById(timeUnitId).TimeUnitConversion_ToTimeUnitId.FirstOrDefault(x => x.TimeUnit_FromTimeUnitId.Title == "Hour");
        }

        /// <summary>
        /// Fills EstimatedWorkInHour from EstimatedWork using the unit-to-hour row. For example,
        /// with a Factor of 8 and an EstimatedWork of 2, EstimatedWorkInHour becomes 16.
        /// </summary>
        protected void CalculateEstimatedWorkInHour(ProjectStepResource projectStepResource)
        {
            var timeUnitConversion = GetTimeUnitConversionToHour(projectStepResource.TimeUnitId);

            if (timeUnitConversion != null)
            {
                projectStepResource.EstimatedWorkInHour = timeUnitConversion.Factor * projectStepResource.EstimatedWork;
            }
            else
            {
                // With no conversion row the two fields end up equal, so a one-to-one ratio is
                // assumed.
                projectStepResource.EstimatedWorkInHour = projectStepResource.EstimatedWork;
            }
        }

        /// <summary>
        /// Opposite direction: EstimatedWork is derived from EstimatedWorkInHour by multiplying
        /// with the hour-to-unit row's Factor, never by dividing. The stored Factor must therefore
        /// already be the inverse ratio, for example 0.125 to turn 16 hours into 2 units.
        /// </summary>
        protected void CalculateEstimatedWork(ProjectStepResource projectStepResource)
        {
            var timeUnitConversion = GetTimeUnitConversionFromHour(projectStepResource.TimeUnitId);

            if (timeUnitConversion != null)
            {
                projectStepResource.EstimatedWork = timeUnitConversion.Factor * projectStepResource.EstimatedWorkInHour;
            }
            else
            {
                projectStepResource.EstimatedWork = projectStepResource.EstimatedWorkInHour;
            }
        }

        /// <summary>
        /// Same hour-to-unit calculation as for a step resource, applied to the ProjectStep's own
        /// fields and time unit.
        /// </summary>
        protected void CalculateEstimatedWork(ProjectStep projectStep)
        {
            var timeUnitConversion = GetTimeUnitConversionFromHour(projectStep.TimeUnitId);

            if (timeUnitConversion != null)
            {
                projectStep.EstimatedWork = timeUnitConversion.Factor * projectStep.EstimatedWorkInHour;
            }
            else
            {
                projectStep.EstimatedWork = projectStep.EstimatedWorkInHour;
            }
        }

        /// <summary>
        /// Same unit-to-hour calculation as for a step resource; it falls back to copying
        /// EstimatedWork when the step's unit has no row leading to "Hour".
        /// </summary>
        protected void CalculateEstimatedWorkInHour(ProjectStep projectStep)
        {
            var timeUnitConversion = GetTimeUnitConversionToHour(projectStep.TimeUnitId);

            if (timeUnitConversion != null)
            {
                projectStep.EstimatedWorkInHour = timeUnitConversion.Factor * projectStep.EstimatedWork;
            }
            else
            {
                projectStep.EstimatedWorkInHour = projectStep.EstimatedWork;
            }
        }

        #endregion


    }



}
