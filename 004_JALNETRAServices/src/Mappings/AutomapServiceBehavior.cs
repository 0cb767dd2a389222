/*
 * Registers AutoMapper maps between domain entities and their data-transfer objects, and acts as a
 * WCF service behavior attribute so that putting it on a service class ties the registration to
 * that service. The static constructor runs the whole configuration through the static
 * Mapper.Initialize, so AutoMapper.Mapper.Map calls in the services resolve against these maps.
 * Nearly every pair is registered in both directions: entity to DTO for data going out, DTO to
 * entity for data written back. The three IServiceBehavior methods are empty, so the attribute's
 * only effect is to cause the static constructor to run.
 */
using AutoMapper;
using JALNETRA.DataTransfer;
using JALNETRA.DataTransfer.Bookmark;
using JALNETRA.DataTransfer.Celebration;
using JALNETRA.DataTransfer.EventType;
using JALNETRA.DataTransfer.Issue;
using JALNETRA.DataTransfer.IssueHistory;
using JALNETRA.DataTransfer.IssueType;
using JALNETRA.DataTransfer.Priority;
using JALNETRA.DataTransfer.PriorityHistory;
using JALNETRA.DataTransfer.PrioritizationItem;
using JALNETRA.DataTransfer.PrioritizationItemHistory;
using JALNETRA.DataTransfer.PrioritizationItemFile;
using JALNETRA.DataTransfer.PrioritizationItemFileDisabled;
using JALNETRA.DataTransfer.PrioritizationItemType;
using JALNETRA.DataTransfer.PrioritizationEafChangeRequest;
using JALNETRA.DataTransfer.PrioritizationEafChangeResponse;
using JALNETRA.DataTransfer.PrioritizationPcc;
using JALNETRA.DataTransfer.PrioritizationSchedRsk;
using JALNETRA.DataTransfer.PrioritizationStatus;
using JALNETRA.DataTransfer.PrioritizationTustPrpse;
using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectCostCalculate;
using JALNETRA.DataTransfer.ProjectCostCalculateMethod;
using JALNETRA.DataTransfer.ProjectCostRange;
using JALNETRA.DataTransfer.ProjectDepartment;
using JALNETRA.DataTransfer.ProjectDeputy;
using JALNETRA.DataTransfer.ProjectFile;
using JALNETRA.DataTransfer.ProjectImage;
using JALNETRA.DataTransfer.ProjectInspection;
using JALNETRA.DataTransfer.ProjectMainGroup;
using JALNETRA.DataTransfer.ProjectMainSource;
using JALNETRA.DataTransfer.ProjectMainStandard;
using JALNETRA.DataTransfer.ProjectMap;
using JALNETRA.DataTransfer.Project.Entity;
using JALNETRA.DataTransfer.ProjectSearch;
using JALNETRA.DataTransfer.ProjectSection;
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.ProjectStakeholder;
using JALNETRA.DataTransfer.ProjectType;
using JALNETRA.DataTransfer.ScheduleLine;
using JALNETRA.DataTransfer.ScheduleUpdate;
using JALNETRA.DataTransfer.ScheduleUpdateElement;
using JALNETRA.DataTransfer.User;
using JALNETRA.DataTransfer.UserAccess;
using JALNETRA.DataTransfer.WeeklyView;
using JALNETRA.Domain.Entities;
using System;
using ApiModels;

namespace JALNETRA.Services.Mappings
{
    /// <summary>
    /// Deriving from Attribute lets WCF pick this behavior up from the service class declaration,
    /// as PrioritizationItemFileService and ProjectCostCalculateMethodService do.
    /// </summary>
    public class AutomapServiceBehavior : Attribute, System.ServiceModel.Description.IServiceBehavior
    {
        /// <summary>
        /// A static constructor runs at most once per AppDomain, before the first instance is
        /// created, so the maps are set up once however many services carry the attribute.
        /// Mapper.Initialize replaces any earlier static configuration, so a second Initialize call
        /// elsewhere in the process would replace these maps.
        /// </summary>
        static AutomapServiceBehavior()
        {
            // Each CreateMap pairs members by name; a member on one side with no same-named member
            // on the other is left at its default when mapping.
            Mapper.Initialize(cfg =>
            {

                // Reverse maps are declared as separate lines, so both lines of a pair are needed
                // for Map calls to work in each direction.
                cfg.CreateMap<Bookmark, DTOBookmark>();
                cfg.CreateMap<DTOBookmark, Bookmark>();

                cfg.CreateMap<Celebration, DTOCelebration>();
                cfg.CreateMap<DTOCelebration, Celebration>();

                cfg.CreateMap<WeeklyView, DTOWeeklyView>();
                cfg.CreateMap<DTOWeeklyView, WeeklyView>();

                //ProjectCostCalculateMethod
                cfg.CreateMap<ProjectCostCalcMethod, DTOProjectCostCalculateMethod>();
                // ProjectCostCalculateMethodService copies fields by hand in most methods, but its
                // GetAll and GetAllActive go through this pair.
                cfg.CreateMap<DTOProjectCostCalculateMethod, ProjectCostCalcMethod>();

                //ProjectCostRange
                cfg.CreateMap<ProjectCostRange, DTOProjectCostRange>();
                cfg.CreateMap<DTOProjectCostRange, ProjectCostRange>();

                //ProjectCostCalculate
                cfg.CreateMap<ProjectCostCalculate, DTOProjectCostCalculate>();
                cfg.CreateMap<DTOProjectCostCalculate, ProjectCostCalculate>();


                //Issue
                cfg.CreateMap<Issue, DTOIssue>();
                cfg.CreateMap<DTOIssue, Issue>();

                //IssueType
                cfg.CreateMap<IssueType, DTOIssueType>();
                cfg.CreateMap<DTOIssueType, IssueType>();

                //EventType
                cfg.CreateMap<EventType, DTOEventType>();
                // AuditTrailService builds DTOEventType by hand in GetEventType, so this pair does
                // not affect it.
                cfg.CreateMap<DTOEventType, EventType>();

                //PrioritizationItemFile
                cfg.CreateMap<DataTransfer.PrioritizationItemFile.DTOPrioritizationItemFile, PrioritizationItemFile>();
                // Used by GetAll, GetByTerm, Get, Add and Edit in PrioritizationItemFileService;
                // its other methods copy fields by hand and do not rely on this pair.
                cfg.CreateMap<PrioritizationItemFile, DataTransfer.PrioritizationItemFile.DTOPrioritizationItemFile>();

                // Closed files map to the disabled-file DTO; DeleteFile in
                // PrioritizationItemFileService builds ClosedPrioritizationItemFile by hand rather
                // than through this pair.
                cfg.CreateMap<DTOPrioritizationItemFileDisabled, ClosedPrioritizationItemFile>();
                cfg.CreateMap<ClosedPrioritizationItemFile, DTOPrioritizationItemFileDisabled>();

                //PrioritizationItemType
                cfg.CreateMap<PrioritizationItemType, DTOPrioritizationItemType>();
                cfg.CreateMap<DTOPrioritizationItemType, PrioritizationItemType>();

                //PrioritizationItemHistory
                cfg.CreateMap<PrioritizationItemHistory, DTOPrioritizationItemHistory>();
                cfg.CreateMap<DTOPrioritizationItemHistory, PrioritizationItemHistory>();

                //PrioritizationStatus
                cfg.CreateMap<PrioritizationStatus, DTOPrioritizationStatus>();
                cfg.CreateMap<DTOPrioritizationStatus, PrioritizationStatus>();

                //PrioritizationItem
                cfg.CreateMap<PrioritizationItem, DTOPrioritizationItem>();
                cfg.CreateMap<DTOPrioritizationItem, PrioritizationItem>();

                cfg.CreateMap<PrioritizationTrustPurpose, DTOPrioritizationTrustPurpose>();
                cfg.CreateMap<DTOPrioritizationTrustPurpose, PrioritizationTrustPurpose>();

                cfg.CreateMap<PrioritizationschedRsk, DTOPrioritizationschedRsk>();
                cfg.CreateMap<DTOPrioritizationschedRsk, PrioritizationschedRsk>();

                cfg.CreateMap<Prioritizationpcc, DTOPrioritizationpcc>();
                cfg.CreateMap<DTOPrioritizationpcc, Prioritizationpcc>();

                cfg.CreateMap<PrioritizationEafChangeRequest, DTOPrioritizationEafChangeRequest>();
                cfg.CreateMap<DTOPrioritizationEafChangeRequest, PrioritizationEafChangeRequest>();

                cfg.CreateMap<PrioritizationEafChangeResponse, DTOPrioritizationEafChangeResponse>();
                cfg.CreateMap<DTOPrioritizationEafChangeResponse, PrioritizationEafChangeResponse>();

                //Project
                cfg.CreateMap<JALNETRA.Domain.Entities.Project, DTOProject>();
                cfg.CreateMap<DTOProject, JALNETRA.Domain.Entities.Project>();

                cfg.CreateMap<ProjectDepartment, DTOProjectDepartment>();
                cfg.CreateMap<DTOProjectDepartment, ProjectDepartment>();

                //ProjectSection
                cfg.CreateMap<ProjectSection, DTOProjectSection>();
                cfg.CreateMap<DTOProjectSection, ProjectSection>();

                //ProjectFile
                cfg.CreateMap<ProjectFile, DTOProjectFile>();
                cfg.CreateMap<DTOProjectFile, ProjectFile>();

                //ProjectImage
                cfg.CreateMap<ProjectImage, DTOProjectImage>();
                cfg.CreateMap<DTOProjectImage, ProjectImage>();

                cfg.CreateMap<ProjectMap, DTOProjectMap>();
                cfg.CreateMap<DTOProjectMap, ProjectMap>();

                //ProjectType
                cfg.CreateMap<ProjectType, DTOProjectType>();
                cfg.CreateMap<DTOProjectType, ProjectType>();

                cfg.CreateMap<ProjectMainGroup, DTOProjectMainGroup>();
                cfg.CreateMap<DTOProjectMainGroup, ProjectMainGroup>();

                cfg.CreateMap<ProjectMainGroup, DTOProjectMainGroup>();
                cfg.CreateMap<DTOProjectMainGroup, ProjectMainGroup>();

                cfg.CreateMap<ProjectMainStandard, DTOProjectMainStandard>();
                cfg.CreateMap<DTOProjectMainStandard, ProjectMainStandard>();

                cfg.CreateMap<ProjectMainSource, DTOProjectMainSource>();
                cfg.CreateMap<DTOProjectMainSource, ProjectMainSource>();

                cfg.CreateMap<ProjectDeputy, DTOProjectDeputy>();
                cfg.CreateMap<DTOProjectDeputy, ProjectDeputy>();

                //ProjectInspection
                cfg.CreateMap<ProjectInspection, DTOProjectInspection>();
                cfg.CreateMap<DTOProjectInspection, ProjectInspection>();

                cfg.CreateMap<ProjectStakeholder, DTOProjectStakeholder>();
                cfg.CreateMap<DTOProjectStakeholder, ProjectStakeholder>();

                cfg.CreateMap<BIMProject, DTOBIMProject>();
                cfg.CreateMap<DTOBIMProject, BIMProject>();

                cfg.CreateMap<ProjectSearchKey, DTOProjectSearchKey>();
                cfg.CreateMap<DTOProjectSearchKey, ProjectSearchKey>();

                // Schedule lines come in three shapes, each with its own DTO and its own pair of
                // maps.
                cfg.CreateMap<ScheduleLine, DTOScheduleLine>();
                cfg.CreateMap<DTOScheduleLine, ScheduleLine>();

                cfg.CreateMap<ScheduleLinesPlanAhead, DTOScheduleLinesPlanAhead>();
                cfg.CreateMap<DTOScheduleLinesPlanAhead, ScheduleLinesPlanAhead>();

                cfg.CreateMap<ScheduleLinesPlanAheadOverRun, DTOScheduleLinesPlanAheadOverRun>();
                cfg.CreateMap<DTOScheduleLinesPlanAheadOverRun, ScheduleLinesPlanAheadOverRun>();

                cfg.CreateMap<ScheduleUpdate, DTOScheduleUpdate>();
                cfg.CreateMap<DTOScheduleUpdate, ScheduleUpdate>();

                // This pair lists the DTO-to-entity direction first; the order of CreateMap calls
                // within the configuration does not matter.
                cfg.CreateMap<DTOScheduleUpdateElement, ScheduleUpdateElement>();
                cfg.CreateMap<ScheduleUpdateElement, DTOScheduleUpdateElement>();

                //ProjectStatus
                cfg.CreateMap<ProjectStatus, DTOProjectStatus>();
                cfg.CreateMap<DTOProjectStatus, ProjectStatus>();

                //User
                cfg.CreateMap<User, DTOUser>();
                cfg.CreateMap<DTOUser, User>();

                cfg.CreateMap<UserAccess, DTOUserAccess>();
                cfg.CreateMap<DTOUserAccess, UserAccess>();

                #region Project PartialView
                // A second map from the same Project entity to a lighter DTO; Map chooses between
                // this one and DTOProject by the destination type the caller asks for.
                cfg.CreateMap<JALNETRA.Domain.Entities.Project, DTOProjectPartialView>();
                cfg.CreateMap<DTOProjectPartialView, JALNETRA.Domain.Entities.Project>();
                #endregion


            });
        }

        /// <summary>
        /// Adds no binding parameters; together with the two empty members below, the attribute
        /// exists only to run the static constructor when WCF reads the service's behaviors.
        /// </summary>
        public void AddBindingParameters(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<System.ServiceModel.Description.ServiceEndpoint> endpoints, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Leaves the dispatcher unchanged, so instancing and concurrency follow the service's own
        /// attributes such as ServiceBehavior.
        /// </summary>
        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
        }

        /// <summary>
        /// Performs no check, so this behavior never makes host validation fail.
        /// </summary>
        public void Validate(System.ServiceModel.Description.ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
        }

    }
}
