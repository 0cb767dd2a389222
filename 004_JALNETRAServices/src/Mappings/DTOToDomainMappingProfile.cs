using AutoMapper;
using JALNETRA.DataTransfer.Area;
using JALNETRA.DataTransfer.BudgetItem;
using JALNETRA.DataTransfer.Company;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.ContractStatus;
using JALNETRA.DataTransfer.Country;
using JALNETRA.DataTransfer.CostCenter;
using JALNETRA.DataTransfer.Currency;
using JALNETRA.DataTransfer.GanttChart;
using JALNETRA.DataTransfer.Holiday;
using JALNETRA.DataTransfer.Instance;
using JALNETRA.DataTransfer.IssueCriticity;
using JALNETRA.DataTransfer.Location;
using JALNETRA.DataTransfer.MeetingStatus;
using JALNETRA.DataTransfer.Patch;
using JALNETRA.DataTransfer.Prioritization;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.DataTransfer.PrioritizationItemAction;
using JALNETRA.DataTransfer.PrioritizationItemActionResource;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.DataTransfer.PrioritizationItemProject;
using JALNETRA.DataTransfer.PrioritizationItemResource;
using JALNETRA.DataTransfer.PrioritizationItemSystem;
using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectCriticity;
using JALNETRA.DataTransfer.ProjectDifficulty;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using JALNETRA.DataTransfer.ProjectStepWork;
using JALNETRA.DataTransfer.ProjectTemplate;
using JALNETRA.DataTransfer.ProjectType;
using JALNETRA.DataTransfer.Release;
using JALNETRA.DataTransfer.ResourceAbsence;
using JALNETRA.DataTransfer.ResourceType;
using JALNETRA.DataTransfer.Severity;
using JALNETRA.DataTransfer.Supplier;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.DataTransfer.Test;
using JALNETRA.DataTransfer.TestFile;
using JALNETRA.DataTransfer.TestStatus;
using JALNETRA.DataTransfer.TimeUnit;
using JALNETRA.DataTransfer.User;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Services.Mappings
{
    /// <summary>
    /// Maps incoming transfer objects onto domain entities for storage. Each pair needs a map here
    /// before Mapper.Map can convert it.
    /// </summary>
    public class DTOToDomainMappingProfile : Profile
    {
        #region Properties

        /// <summary>
        /// Profile name under which these maps are grouped in the AutoMapper configuration.
        /// </summary>
        public override string ProfileName
        {
            get { return "DTOToDomainMappings"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by AutoMapper when the profile is added. Adding a new entity type means adding
        /// its CreateMap call here, or mapping it fails at run time.
        /// </summary>
        protected override void Configure()
        {
            Mapper.CreateMap<DTOCompany, Company>();
            Mapper.CreateMap<DTOCountry, Country>();
            Mapper.CreateMap<DTOProjectCriticity, ProjectCriticity>();
            Mapper.CreateMap<DTOProjectDifficulty, ProjectDifficulty>();
            Mapper.CreateMap<DTOProject, Project>();
            Mapper.CreateMap<DTOHoliday, Holiday>();
            Mapper.CreateMap<DTOLocation, Location>();
            Mapper.CreateMap<DTOInstance, Instance>();
            Mapper.CreateMap<DTOSystemUser, SystemUser>();
            Mapper.CreateMap<DTOSystemGroup, SystemGroup>();
            Mapper.CreateMap<DTOProjectType, ProjectType>();
            Mapper.CreateMap<DTOProjectStatus, ProjectStatus>();
            Mapper.CreateMap<DTOPrioritization, Prioritization>();
            // Child collections and the questionnaire are ignored so mapping a prioritization item
            // never replaces its related records; these are saved through their own maps and
            // services.
            Mapper.CreateMap<DTOPrioritizationItem, PrioritizationItem>().Ignore(x => x.Questionaire).Ignore(x => x.PrioritizationItemSystem)
                .Ignore(x => x.PrioritizationItemProject)
                .Ignore(x => x.PrioritizationItemResource)
                .Ignore(x => x.PrioritizationItemCrossInstance)
                .Ignore(x => x.PrioritizationItemCrossArea)
                .Ignore(x => x.PrioritizationItemAction);
            // Navigation properties are ignored so only the scalar fields and foreign keys are
            // copied, leaving the related budget item, supplier, currency and other lookups to be
            // loaded by key.
            Mapper.CreateMap<DTOPrioritizationItemResource, PrioritizationItemResource>().Ignore(x => x.BudgetItem)
                .Ignore(x => x.PrioritizationItem)
                .Ignore(x => x.Supplier)
                .Ignore(x => x.Currency)
                .Ignore(x => x.CostCenter)
                .Ignore(x => x.TimeUnit)
                .Ignore(x => x.SystemUser)
                .Ignore(x => x.ResourceType);
            // The system entity is ignored so the mapped row refers to its system by key only.
            Mapper.CreateMap<DTOPrioritizationItemSystem, PrioritizationItemSystem>().Ignore(x => x.SystemEntity);
            Mapper.CreateMap<DTOPrioritizationItemFile, PrioritizationItemFile>();
            Mapper.CreateMap<DTOPrioritizationItemAction, PrioritizationItemAction>();
            Mapper.CreateMap<DTOPrioritizationItemActionResource, PrioritizationItemActionResource>();
            Mapper.CreateMap<DTOPrioritizationItemProject, PrioritizationItemProject>();
            Mapper.CreateMap<DTOMeetingStatus, MeetingStatus>();
            Mapper.CreateMap<DTOCostCenter, CostCenter>();
            Mapper.CreateMap<DTOProjectStep, ProjectStep>();
            Mapper.CreateMap<DTOCurrency, Currency>();
            Mapper.CreateMap<DTOTimeUnit, TimeUnit>();
            Mapper.CreateMap<DTOResourceType, ResourceType>();
            Mapper.CreateMap<DTOBudgetItem, BudgetItem>();
            Mapper.CreateMap<DTORelease, Release>();
            Mapper.CreateMap<DTOTest, Test>();
            Mapper.CreateMap<DTOTestFile, TestFile>();
            Mapper.CreateMap<DTOTestStatus, TestStatus>();
            Mapper.CreateMap<DTOIssueCriticity, IssueCriticity>();
            Mapper.CreateMap<DTOProjectStepWork, ProjectStepWork>();
            Mapper.CreateMap<DTOProjectStepTemplate, ProjectStepTemplate>();
            Mapper.CreateMap<DTOProjectTemplate, ProjectTemplate>();
            Mapper.CreateMap<DTOResourceAbsence, ResourceAbsence>();
            // Fully qualified because Supplier is also the name of an imported namespace.
            Mapper.CreateMap<DTOSupplier, JALNETRA.Domain.Entities.Supplier>();

            // IgnoreAllNonExisting skips destination members that have no matching source member,
            // so DTOContract can carry fewer fields than the entity.
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContract, JALNETRA.Domain.Entities.Contract>().IgnoreAllNonExisting();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractCrossArea, JALNETRA.Domain.Entities.ContractCrossArea>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractCrossInstance, JALNETRA.Domain.Entities.ContractCrossInstance>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEvent, JALNETRA.Domain.Entities.ContractEvent>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventFile, JALNETRA.Domain.Entities.ContractEventFile>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStep, JALNETRA.Domain.Entities.ContractEventStep>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStepFile, JALNETRA.Domain.Entities.ContractEventStepFile>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStepStatus, JALNETRA.Domain.Entities.ContractEventStepStatus>();
            // The contract types are written with full namespaces because
            // JALNETRA.DataTransfer.Contract and JALNETRA.Domain.Entities both hold these names.
            Mapper.CreateMap<DTOContractStatus, JALNETRA.Domain.Entities.ContractStatus>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOContractType, JALNETRA.Domain.Entities.ContractType>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOEventStepTemplate, JALNETRA.Domain.Entities.EventStepTemplate>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOEventTemplate, JALNETRA.Domain.Entities.EventTemplate>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOEventTrigger, JALNETRA.Domain.Entities.EventTrigger>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOClosedContractEventFile, JALNETRA.Domain.Entities.ClosedContractEventFile>();
            Mapper.CreateMap<JALNETRA.DataTransfer.Contract.DTOClosedContractEventStepFile, JALNETRA.Domain.Entities.ClosedContractEventStepFile>();
        }

        #endregion
    }
}
