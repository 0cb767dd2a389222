/*
 * AutoMapper profile holding the one-way maps from data-transfer objects to domain entities, all
 * registered in its constructor. Most maps copy members whose names match on both sides. The
 * Project map handles a renamed creation time and copies it only when set. The PrioritizationItem,
 * PrioritizationItemResource, PrioritizationItemSystem and Contract maps apply Ignore to their
 * related-entity members. CreateMap without ReverseMap works in one direction only, so these maps
 * give no entity-to-DTO conversion.
 */
using AutoMapper;
using JALNETRA.DataTransfer.Area;
using JALNETRA.DataTransfer.BudgetItem;
using JALNETRA.DataTransfer.Company;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.ContractStatus;
using JALNETRA.DataTransfer.Country;
using JALNETRA.DataTransfer.CostCenter;
using JALNETRA.DataTransfer.Currency;
using JALNETRA.DataTransfer.Holiday;
using JALNETRA.DataTransfer.Instance;
using JALNETRA.DataTransfer.IssueCriticity;
using JALNETRA.DataTransfer.Location;
using JALNETRA.DataTransfer.MeetingStatus;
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
    public class DTOToDomainMappingProfile : Profile
    {
        #region Properties

        /// <summary>
        /// Fixed name that identifies this profile inside the AutoMapper configuration.
        /// </summary>
        public override string ProfileName
        {
            get { return "DTOToDomainMappings"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs when AutoMapper creates the profile as it is added. Adding a new entity type means
        /// adding its CreateMap call here, or mapping it fails at run time.
        /// </summary>
        public DTOToDomainMappingProfile()
        {
            // Plain maps copy members by matching name. A member renamed on only one side stops
            // being copied without any compile error, so such a rename needs an explicit ForMember
            // like the Project map below.
            CreateMap<DTOCompany, Company>();
            CreateMap<DTOCountry, Country>();
            CreateMap<DTOProjectCriticity, ProjectCriticity>();
            CreateMap<DTOProjectDifficulty, ProjectDifficulty>();
            // The DTO calls this member CreationAt and the entity CreatedAt, so MapFrom links
            // them. The Condition skips the member when CreationAt is default(DateTime), i.e.
            // DateTime.MinValue. So Map(dto, entity) with an unset CreationAt keeps the entity's
            // stored CreatedAt, while a set value overwrites it.
            CreateMap<DTOProject, Project>()
                .ForMember(dest => dest.CreatedAt, opt => { opt.Condition(src => src.CreationAt != default(System.DateTime)); opt.MapFrom(src => src.CreationAt); });
            CreateMap<DTOHoliday, Holiday>();
            CreateMap<DTOLocation, Location>();
            CreateMap<DTOInstance, Instance>();
            CreateMap<DTOSystemUser, SystemUser>();
            CreateMap<DTOSystemGroup, SystemGroup>();
            CreateMap<DTOProjectType, ProjectType>();
            CreateMap<DTOProjectStatus, ProjectStatus>();
            CreateMap<DTOPrioritization, Prioritization>();
            // Ignore is applied to each related-item member of PrioritizationItem: questionnaire,
            // systems, projects, resources, cross-instance and cross-area links, and actions.
            // Those members are not filled from the DTO, while the item's other members still map
            // by name.
            CreateMap<DTOPrioritizationItem, PrioritizationItem>().Ignore(x => x.Questionaire).Ignore(x => x.PrioritizationItemSystem)
                .Ignore(x => x.PrioritizationItemProject)
                .Ignore(x => x.PrioritizationItemResource)
                .Ignore(x => x.PrioritizationItemCrossInstance)
                .Ignore(x => x.PrioritizationItemCrossArea)
                .Ignore(x => x.PrioritizationItemAction);
            // The skipped members here are the single related entities: budget item, parent item,
            // supplier, currency, cost center, time unit, user and resource type.
            CreateMap<DTOPrioritizationItemResource, PrioritizationItemResource>().Ignore(x => x.BudgetItem)
                .Ignore(x => x.PrioritizationItem)
                .Ignore(x => x.Supplier)
                .Ignore(x => x.Currency)
                .Ignore(x => x.CostCenter)
                .Ignore(x => x.TimeUnit)
                .Ignore(x => x.SystemUser)
                .Ignore(x => x.ResourceType);
            // Only SystemEntity is skipped for the system link.
            CreateMap<DTOPrioritizationItemSystem, PrioritizationItemSystem>().Ignore(x => x.SystemEntity);
            // The file, action, action-resource and project maps under an item have no Ignore, so
            // every member with a matching name is copied.
            CreateMap<DTOPrioritizationItemFile, PrioritizationItemFile>();
            CreateMap<DTOPrioritizationItemAction, PrioritizationItemAction>();
            CreateMap<DTOPrioritizationItemActionResource, PrioritizationItemActionResource>();
            CreateMap<DTOPrioritizationItemProject, PrioritizationItemProject>();
            CreateMap<DTOMeetingStatus, MeetingStatus>();
            CreateMap<DTOCostCenter, CostCenter>();
            CreateMap<DTOProjectStep, ProjectStep>();
            CreateMap<DTOCurrency, Currency>();
            CreateMap<DTOTimeUnit, TimeUnit>();
            CreateMap<DTOResourceType, ResourceType>();
            CreateMap<DTOBudgetItem, BudgetItem>();
            CreateMap<DTORelease, Release>();
            CreateMap<DTOTest, Test>();
            CreateMap<DTOTestFile, TestFile>();
            CreateMap<DTOTestStatus, TestStatus>();
            CreateMap<DTOIssueCriticity, IssueCriticity>();
            CreateMap<DTOProjectStepWork, ProjectStepWork>();
            CreateMap<DTOProjectStepTemplate, ProjectStepTemplate>();
            CreateMap<DTOProjectTemplate, ProjectTemplate>();
            CreateMap<DTOResourceAbsence, ResourceAbsence>();
            CreateMap<DTOSupplier, JALNETRA.Domain.Entities.Supplier>();

            // IgnoreAllNonExisting is applied to the whole map first, and then Supplier is skipped
            // on its own.
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContract, JALNETRA.Domain.Entities.Contract>().IgnoreAllNonExisting().Ignore(x => x.Supplier);
            // Each contract-area type maps to the entity of the same name without the DTO prefix.
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractCrossArea, JALNETRA.Domain.Entities.ContractCrossArea>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractCrossInstance, JALNETRA.Domain.Entities.ContractCrossInstance>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEvent, JALNETRA.Domain.Entities.ContractEvent>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventFile, JALNETRA.Domain.Entities.ContractEventFile>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStep, JALNETRA.Domain.Entities.ContractEventStep>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStepFile, JALNETRA.Domain.Entities.ContractEventStepFile>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractEventStepStatus, JALNETRA.Domain.Entities.ContractEventStepStatus>();
            // The contract types are written with full namespaces because
            // JALNETRA.DataTransfer.Contract and JALNETRA.Domain.Entities both hold these names.
            CreateMap<DTOContractStatus, JALNETRA.Domain.Entities.ContractStatus>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOContractType, JALNETRA.Domain.Entities.ContractType>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOEventStepTemplate, JALNETRA.Domain.Entities.EventStepTemplate>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOEventTemplate, JALNETRA.Domain.Entities.EventTemplate>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOEventTrigger, JALNETRA.Domain.Entities.EventTrigger>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOClosedContractEventFile, JALNETRA.Domain.Entities.ClosedContractEventFile>();
            CreateMap<JALNETRA.DataTransfer.Contract.DTOClosedContractEventStepFile, JALNETRA.Domain.Entities.ClosedContractEventStepFile>();
            // None of these three DTO namespaces has a using directive, so the types are written
            // out in full.
            CreateMap<JALNETRA.DataTransfer.ReleaseContent.DTOReleaseContent, JALNETRA.Domain.Entities.ReleaseContent>();
            CreateMap<JALNETRA.DataTransfer.SystemUserProjectStepTree.DTOSystemUserProjectStepTree, JALNETRA.Domain.Entities.SystemUserProjectStepTree>();
            CreateMap<JALNETRA.DataTransfer.SystemUserScreenFilter.DTOSystemUserScreenFilter, JALNETRA.Domain.Entities.SystemUserScreenFilter>();
        }

        #endregion
    }
}
