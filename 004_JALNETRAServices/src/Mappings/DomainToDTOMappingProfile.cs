/*
 * Defines how AutoMapper turns domain entities into their data transfer objects, in that direction
 * only. Most maps copy members whose names match. A few also build display strings or id lists
 * from related entities, turn a nullable value into 0, or leave a member out. The constructor
 * registers every map when the profile is added to an AutoMapper configuration. After that, Map
 * calls for these type pairs follow these rules.
 */
using System.Linq;
using AutoMapper;
using JALNETRA.DataTransfer.CostCenter;
using JALNETRA.DataTransfer.Country;
using JALNETRA.DataTransfer.Company;
using JALNETRA.DataTransfer.ProjectCriticity;
using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectDifficulty;
using JALNETRA.DataTransfer.Holiday;
using JALNETRA.DataTransfer.Location;
using JALNETRA.DataTransfer.Instance;
using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.User;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.DataTransfer.ProjectType;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.Prioritization;
using JALNETRA.DataTransfer.MeetingStatus;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.DataTransfer.PrioritizationItemResource;
using JALNETRA.DataTransfer.PrioritizationItemProject;
using JALNETRA.DataTransfer.PrioritizationItemSystem;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.DataTransfer.PrioritizationItemAction;
using JALNETRA.DataTransfer.PrioritizationItemActionResource;
using JALNETRA.DataTransfer.Currency;
using JALNETRA.DataTransfer.TimeUnit;
using JALNETRA.DataTransfer.BudgetItem;
using JALNETRA.DataTransfer.ResourceType;
using JALNETRA.DataTransfer.Release;
using JALNETRA.DataTransfer.Test;
using JALNETRA.DataTransfer.TestFile;
using JALNETRA.DataTransfer.TestStatus;
using JALNETRA.DataTransfer.IssueCriticity;
using JALNETRA.DataTransfer.ProjectStepWork;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using JALNETRA.DataTransfer.ProjectTemplate;
using JALNETRA.DataTransfer.ResourceAbsence;
using JALNETRA.DataTransfer.Contract;
using JALNETRA.DataTransfer.Supplier;
using JALNETRA.DataTransfer.ContractStatus;

namespace JALNETRA.Services.Mappings
{
    /// <summary>
    /// AutoMapper reads the maps this Profile subclass registers in its constructor, so the class
    /// holds no state of its own.
    /// </summary>
    public class DomainToDTOMappingProfile : Profile
    {
        /// <summary>
        /// Fixed name under which this profile's maps are grouped in the mapper configuration.
        /// </summary>
        public override string ProfileName
        {
            get { return "DomainToDTOMappings"; }
        }

        /// <summary>
        /// Each entity/DTO pair needs its own CreateMap call here. Mapping a pair that has no map
        /// fails at runtime with a missing-map error, so a new DTO must be registered in this
        /// constructor.
        /// </summary>
        public DomainToDTOMappingProfile()
        {
            //*************************************
            // * * * EPM SYSTEM MAPPINGS * * *
            //*************************************
            CreateMap<JALNETRA.Domain.Entities.Company, DTOCompany>();
            CreateMap<JALNETRA.Domain.Entities.Country, DTOCountry>();
            CreateMap<JALNETRA.Domain.Entities.ProjectCriticity, DTOProjectCriticity>();
            // The entity member CreatedAt and the DTO member CreationAt have different names, so
            // name matching would skip them. Without this ForMember, CreationAt would keep its
            // default value.
            CreateMap<JALNETRA.Domain.Entities.Project, DTOProject>()
                .ForMember(dest => dest.CreationAt, opt => opt.MapFrom(src => src.CreatedAt));
            CreateMap<JALNETRA.Domain.Entities.ProjectDifficulty, DTOProjectDifficulty>();
            CreateMap<JALNETRA.Domain.Entities.Holiday, DTOHoliday>();
            CreateMap<JALNETRA.Domain.Entities.Location, DTOLocation>();
            CreateMap<JALNETRA.Domain.Entities.Instance, DTOInstance>();
            // Area and company names come from the Area_AreaId and Company navigations. A null
            // ResourceTypeId becomes 0 and 3 stays 3, because the DTO member takes a plain value.
            // Pwd is ignored, so the password member is never filled from the entity.
            CreateMap<JALNETRA.Domain.Entities.SystemUser, DTOSystemUser>()

                 .ForMember(dest => dest.AreaName, opt => opt.MapFrom(src => src.Area_AreaId.Name))
                 .ForMember(dest => dest.CompanyName, opt => opt.MapFrom(src => src.Company.Name))
                 .ForMember(dest => dest.ResourceTypeId, opt => opt.MapFrom(src => (src.ResourceTypeId.HasValue) ? src.ResourceTypeId.Value : 0))
                 .ForMember(dest => dest.Pwd, opt => opt.Ignore());

            CreateMap<JALNETRA.Domain.Entities.SystemGroup, DTOSystemGroup>();
            CreateMap<JALNETRA.Domain.Entities.ProjectType, DTOProjectType>();
            CreateMap<JALNETRA.Domain.Entities.ProjectStatus, DTOProjectStatus>();
            // Participant ids are joined with ";" and no space, and full names with "; ". For ids
            // 4 and 9 this gives "4;9", and two users give "A B; C D". With no participants both
            // are empty strings. Status title, colour, area and instance names are read from
            // navigations that have no null check.
            CreateMap<JALNETRA.Domain.Entities.Prioritization, DTOPrioritization>()
            .IgnoreAllNonExisting()
            .ForMember(dest => dest.ParticipantsIds, opt => opt.MapFrom(src => string.Join(";", src.Participant.Select(p => p.SystemUser.Id))))
            .ForMember(dest => dest.ParticipantsName, opt => opt.MapFrom(src => string.Join("; ", src.Participant.Select(p => p.SystemUser.Name + " " + p.SystemUser.LastName))))
            .ForMember(dest => dest.MeetingStatusName, opt => opt.MapFrom(src => src.MeetingStatus.Title))
            .ForMember(dest => dest.MeetingStatusColor, opt => opt.MapFrom(src => src.MeetingStatus.BgColor))
            .ForMember(dest => dest.AreaName, opt => opt.MapFrom(src => src.Area.Name))
            .ForMember(dest => dest.InstanceName, opt => opt.MapFrom(src => src.Instance.Name));

            // Maps only by matching names, without the extra rules its child item types get below.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItem, DTOPrioritizationItem>();
            // Only BudgetItem and CostCenter are checked for null and fall back to "". Currency,
            // ResourceType and TimeUnit are read directly. ResourceName depends on ResourceTypeId:
            // for 1 or 2 it is the user's "Name LastName", and for any other value, such as 3, it
            // is Supplier.Name.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemResource, DTOPrioritizationItemResource>()
                .IgnoreAllNonExisting()
                .ForMember(dest => dest.BudgetItemName, opt => opt.MapFrom(src => src.BudgetItem != null ? src.BudgetItem.Name : ""))
                .ForMember(dest => dest.CostCenterName, opt => opt.MapFrom(src => src.CostCenter != null ? src.CostCenter.Name : ""))
                .ForMember(dest => dest.CurrencyName, opt => opt.MapFrom(src => src.Currency.Acronym))
                .ForMember(dest => dest.ResourceTypeName, opt => opt.MapFrom(src => src.ResourceType.Title))
                .ForMember(dest => dest.ResourceName, opt => opt.MapFrom(src => (src.ResourceTypeId == 1 || src.ResourceTypeId == 2) ? src.SystemUser.Name + " " + src.SystemUser.LastName : src.Supplier.Name))
                .ForMember(dest => dest.TimeUnitName, opt => opt.MapFrom(src => src.TimeUnit.Title));

            // The DTO shows the linked project's Title under the name ProjectName.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemProject, DTOPrioritizationItemProject>()
                .IgnoreAllNonExisting()
                .ForMember(dest => dest.ProjectName, opt => opt.MapFrom(src => src.Project.Title));

            // Flattens the linked system entity's Name into SystemEntityName.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemSystem, DTOPrioritizationItemSystem>()
                .IgnoreAllNonExisting()
                .ForMember(dest => dest.SystemEntityName, opt => opt.MapFrom(src => src.SystemEntity.Name));

            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemFile, DTOPrioritizationItemFile>().IgnoreAllNonExisting();

            // ResourceNames joins each linked user's full name with "; ". ResourceIds joins the
            // Resource values with ";" and no space, the same separator pattern used for
            // prioritization participants. An item with no linked resources gets empty strings.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemAction, DTOPrioritizationItemAction>()
                .IgnoreAllNonExisting()
                .ForMember(dest => dest.ResourceNames, opt => opt.MapFrom(src => string.Join("; ", src.PrioritizationItemActionResource.Select(p => p.SystemUser_Resource.Name + " " + p.SystemUser_Resource.LastName))))
                .ForMember(dest => dest.ResourceIds, opt => opt.MapFrom(src => string.Join(";", src.PrioritizationItemActionResource.Select(p => p.Resource))));

            // Only the name-matching members and IgnoreAllNonExisting apply here, with no custom
            // member rules.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemActionResource, DTOPrioritizationItemActionResource>().IgnoreAllNonExisting();

            CreateMap<JALNETRA.Domain.Entities.MeetingStatus, DTOMeetingStatus>();
            CreateMap<JALNETRA.Domain.Entities.CostCenter, DTOCostCenter>();

            CreateMap<JALNETRA.Domain.Entities.ProjectStep, DTOProjectStep>();
            CreateMap<JALNETRA.Domain.Entities.Currency, DTOCurrency>();
            CreateMap<JALNETRA.Domain.Entities.TimeUnit, DTOTimeUnit>();
            CreateMap<JALNETRA.Domain.Entities.BudgetItem, DTOBudgetItem>();
            CreateMap<JALNETRA.Domain.Entities.ResourceType, DTOResourceType>();
            CreateMap<JALNETRA.Domain.Entities.Release, DTORelease>();
            CreateMap<JALNETRA.Domain.Entities.Test, DTOTest>();
            CreateMap<JALNETRA.Domain.Entities.TestFile, DTOTestFile>();
            CreateMap<JALNETRA.Domain.Entities.TestStatus, DTOTestStatus>();
            CreateMap<JALNETRA.Domain.Entities.IssueCriticity, DTOIssueCriticity>();
            CreateMap<JALNETRA.Domain.Entities.ProjectStepWork, DTOProjectStepWork>();
            
            CreateMap<JALNETRA.Domain.Entities.ProjectStepTemplate, DTOProjectStepTemplate>();
            CreateMap<JALNETRA.Domain.Entities.ProjectTemplate, DTOProjectTemplate>();

            CreateMap<JALNETRA.Domain.Entities.ResourceAbsence, DTOResourceAbsence>();
            CreateMap<JALNETRA.Domain.Entities.Supplier, DTOSupplier>();
            
            // Contract uses IgnoreAllNonExisting and otherwise maps by name. The contract child
            // types below use plain maps.
            CreateMap<JALNETRA.Domain.Entities.Contract, DTOContract>()
                .IgnoreAllNonExisting();

            CreateMap<JALNETRA.Domain.Entities.ContractCrossArea, DTOContractCrossArea>();
                
            CreateMap<JALNETRA.Domain.Entities.ContractCrossInstance, DTOContractCrossInstance>();

            CreateMap<JALNETRA.Domain.Entities.ContractEvent, DTOContractEvent>();
            CreateMap<JALNETRA.Domain.Entities.ContractEventFile, DTOContractEventFile>();
            
            CreateMap<JALNETRA.Domain.Entities.ContractEventStep, DTOContractEventStep>();
            CreateMap<JALNETRA.Domain.Entities.ContractEventStepFile, DTOContractEventStepFile>();
            CreateMap<JALNETRA.Domain.Entities.ContractEventStepStatus, DTOContractEventStepStatus>();
            CreateMap<JALNETRA.Domain.Entities.ContractStatus, DTOContractStatus>();
            
            CreateMap<JALNETRA.Domain.Entities.ContractType, DTOContractType>();
            CreateMap<JALNETRA.Domain.Entities.EventStepTemplate, DTOEventStepTemplate>();
            CreateMap<JALNETRA.Domain.Entities.EventTemplate, DTOEventTemplate>();
            CreateMap<JALNETRA.Domain.Entities.EventTrigger, DTOEventTrigger>();

            CreateMap<JALNETRA.Domain.Entities.ClosedContractEventFile, DTOClosedContractEventFile>();
            CreateMap<JALNETRA.Domain.Entities.ClosedContractEventStepFile, DTOClosedContractEventStepFile>();

            // These DTOs are written with their full namespaces because their namespaces are not
            // among the using directives above.
            CreateMap<JALNETRA.Domain.Entities.ReleaseContent, JALNETRA.DataTransfer.ReleaseContent.DTOReleaseContent>();
            CreateMap<JALNETRA.Domain.Entities.SystemUserProjectStepTree, JALNETRA.DataTransfer.SystemUserProjectStepTree.DTOSystemUserProjectStepTree>();
            CreateMap<JALNETRA.Domain.Entities.SystemUserScreenFilter, JALNETRA.DataTransfer.SystemUserScreenFilter.DTOSystemUserScreenFilter>();
            CreateMap<JALNETRA.Domain.Entities.SystemUserPivotFilter, JALNETRA.DataTransfer.SystemUserPivotFilter.DTOSystemUserPivotFilter>();
            // A second source type maps to the same DTOPrioritizationItemFile as the full file
            // entity. The DTO receives only the members whose names this source shares.
            CreateMap<JALNETRA.Domain.Entities.PrioritizationItemFileWithoutBinary, DTOPrioritizationItemFile>();
            // As with prioritization files, both the full test file entity and this variant
            // produce DTOTestFile.
            CreateMap<JALNETRA.Domain.Entities.TestFileWithoutBinary, DTOTestFile>();
            // The type names differ (Calc and Calculate), but this has no effect on member
            // mapping, which still matches by member name.
            CreateMap<JALNETRA.Domain.Entities.ProjectCostCalcMethod, JALNETRA.DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod>();

        }

        /// <summary>
        /// Maps a user by Mapper.Map from the runtime type of the source value, so the SystemUser
        /// map set in the constructor, with its ForMember rules, is applied through this converter.
        /// </summary>
        public class SystemUserConverter : ITypeConverter<JALNETRA.Domain.Entities.SystemUser, DTOSystemUser>
        {
            /// <summary>
            /// The destination and context arguments are not used. The result is always a new DTO
            /// returned by the static Mapper, not the destination object filled in place.
            /// </summary>
            public DTOSystemUser Convert(JALNETRA.Domain.Entities.SystemUser source, DTOSystemUser destination, ResolutionContext context)
            {
                return Mapper.Map<DTOSystemUser>(source);
            }
        }
       
    }
}
