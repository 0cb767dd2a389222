/*
 * Defines the Entity Framework 6 database context for the JALNETRA domain. Public DbSet properties
 * expose each entity type for querying and change tracking, and OnModelCreating builds the model
 * from one configuration object per entity type plus a store-function convention. Callers change
 * tracked entities through the sets and then call Commit, which saves every pending change in one
 * SaveChanges call and logs two kinds of failure before rethrowing them. The context holds only
 * its tracked state and a log manager, so each instance is a separate unit of work.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using CodeFirstStoreFunctions;
using JALNETRA.Common.Log;
using JALNETRA.Data.Configuration;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data
{
    /// <summary>
    /// Unit-of-work context: entities loaded or attached through one instance are tracked by that
    /// instance only. Commit and LogDebug are virtual, so a derived context can replace them.
    /// </summary>
    public class JALNETRAEntities : DbContext
    {
        /// <summary>
        /// Per-context logger, used only inside Commit to record save failures before they are
        /// rethrown.
        /// </summary>
        readonly LogManager _log = new LogManager();
        /// <summary>
        /// The name passed to DbContext is first looked up as a connection string in the
        /// application configuration. If no entry with that name exists, Entity Framework uses it
        /// as a database name under its default connection conventions.
        /// </summary>
        public JALNETRAEntities()
            : base("JALNETRAEntities2")
        { }
        #region Mapping Entities
        /// <summary>
        /// Each DbSet with a public setter is filled in by DbContext when the context is
        /// constructed, so none of these properties is null on a new instance. Every type listed
        /// here has a matching configuration registered in OnModelCreating; a type added here
        /// without one is mapped by convention alone.
        /// </summary>
        public DbSet<Area> Area { get; set; }
        public DbSet<AreaContact> AreaContact { get; set; }
        public DbSet<AreaContactDevice> AreaContactDevice { get; set; }
        public DbSet<AreaXSystem> AreaXSystem { get; set; }
        public DbSet<BudgetStatus> BudgetStatus { get; set; }
        public DbSet<CalendarType> CalendarType { get; set; }
        public DbSet<Company> Company { get; set; }
        public DbSet<ContactType> ContactType { get; set; }
        public DbSet<Contract> Contract { get; set; }
        public DbSet<ContractCrossArea> ContractCrossArea { get; set; }
        public DbSet<ContractCrossInstance> ContractCrossInstance { get; set; }
        public DbSet<ContractEvent> ContractEvent { get; set; }
        public DbSet<ContractEventFile> ContractEventFile { get; set; }
        public DbSet<ContractEventStep> ContractEventStep { get; set; }
        public DbSet<ContractEventStepAction> ContractEventStepAction { get; set; }
        public DbSet<ContractEventStepFile> ContractEventStepFile { get; set; }
        public DbSet<ContractEventStepStatus> ContractEventStepStatus { get; set; }
        public DbSet<ContractStatus> ContractStatus { get; set; }
        public DbSet<ContractType> ContractType { get; set; }
        public DbSet<EventStepTemplate> EventStepTemplate { get; set; }
        public DbSet<EventTemplate> EventTemplate { get; set; }
        public DbSet<EventTrigger> EventTrigger { get; set; }
        public DbSet<EventStepTemplatePredecessor> EventStepTemplatePredecessor { get; set; }
        public DbSet<EventStepTemplateResource> EventStepTemplateResource { get; set; }
        public DbSet<EventStepTemplateWarnWhenDelayed> EventStepTemplateWarnWhenDelayed { get; set; }
        public DbSet<Country> Country { get; set; }
        public DbSet<Currency> Currency { get; set; }
        public DbSet<JalnetraLanguage> JalnetraLanguage { get; set; }
        public DbSet<JalnetraSystem> JalnetraSystem { get; set; }
        public DbSet<Feature> Feature { get; set; }
        public DbSet<FeatureGroup> FeatureGroup { get; set; }
        public DbSet<FeatureTranslation> FeatureTranslation { get; set; }
        public DbSet<FeatureType> FeatureType { get; set; }
        public DbSet<Holiday> Holiday { get; set; }
        public DbSet<Instance> Instance { get; set; }
        public DbSet<Location> Location { get; set; }
        public DbSet<MeetingStatus> MeetingStatus { get; set; }
        public DbSet<Participant> Participant { get; set; }
        public DbSet<Permission> Permission { get; set; }
        public DbSet<Prioritization> Prioritization { get; set; }
        public DbSet<PrioritizationItem> PrioritizationItem { get; set; }
        public DbSet<PrioritizationItemResource> PrioritizationItemResource { get; set; }
        public DbSet<PrioritizationItemAction> PrioritizationItemAction { get; set; }
        public DbSet<PrioritizationItemActionResource> PrioritizationItemActionResource { get; set; }
        public DbSet<PrioritizationItemScore> PrioritizationItemScore { get; set; }
        public DbSet<PrioritizationScore> PrioritizationScore { get; set; }
        public DbSet<PrioritizationItemCrossInstance> PrioritizationItemCrossInstance { get; set; }
        public DbSet<PrioritizationItemCrossArea> PrioritizationItemCrossArea { get; set; }
        public DbSet<PrioritizationItemSystem> PrioritizationItemSystem { get; set; }
        public DbSet<PrioritizationItemProject> PrioritizationItemProject { get; set; }
        public DbSet<ProjectCriticity> ProjectCriticity { get; set; }
        public DbSet<ProjectDifficulty> ProjectDifficulty { get; set; }
        public DbSet<ProjectStatus> ProjectStatus { get; set; }
        public DbSet<ProjectType> ProjectType { get; set; }
        public DbSet<PropertyEntity> PropertyEntity { get; set; }
        public DbSet<StaticData> StaticData { get; set; }
        public DbSet<StaticDataValue> StaticDataValue { get; set; }
        public DbSet<StaticDataValueTranslation> StaticDataValueTranslation { get; set; }
        public DbSet<Supplier> Supplier { get; set; }
        public DbSet<SupplierContact> SupplierContact { get; set; }
        public DbSet<SupplierContactDevice> SupplierContactDevice { get; set; }
        public DbSet<SystemEntity> SystemEntity { get; set; }
        public DbSet<SystemGroup> SystemGroup { get; set; }
        public DbSet<SystemType> SystemType { get; set; }
        public DbSet<SystemUser> SystemUser { get; set; }
        public DbSet<SystemProfile> SystemProfile { get; set; }
        public DbSet<SystemUserProperty> SystemUserProperty { get; set; }
        public DbSet<TimeUnit> TimeUnit { get; set; }
        public DbSet<TimeUnitConversion> TimeUnitConversion { get; set; }
        public DbSet<Project> Project { get; set; }
        public DbSet<Questionaire> Questionaire { get; set; }
        public DbSet<QuestionaireItem> QuestionaireItem { get; set; }
        public DbSet<QuestionaireItemAnswer> QuestionaireItemAnswer { get; set; }
        public DbSet<QuestionaireItemAnswerAudit> QuestionaireItemAnswerAudit { get; set; }
        public DbSet<QuestionaireItemOption> QuestionaireItemOption { get; set; }
        public DbSet<QuestionaireItemType> QuestionaireItemType { get; set; }
        public DbSet<Budget> Budget { get; set; }
        public DbSet<BudgetItem> BudgetItem { get; set; }
        public DbSet<BudgetItemType> BudgetItemType { get; set; }
        public DbSet<JalnetraTable> JalnetraTable { get; set; }
        public DbSet<JalnetraColumn> JalnetraColumn { get; set; }
        public DbSet<JalnetraSchema> JalnetraSchema { get; set; }
        public DbSet<CostCenter> CostCenter { get; set; }
        public DbSet<ProjectStep> ProjectStep { get; set; }
        public DbSet<ProjectStepPredecessor> ProjectStepPredecessor { get; set; }
        public DbSet<ProjectStepTrigger> ProjectStepTrigger { get; set; }
        public DbSet<ProjectStepResource> ProjectStepResource { get; set; }
        public DbSet<ResourceType> ResourceType { get; set; }
        public DbSet<Release> Release { get; set; }
        public DbSet<ReleaseContent> ReleaseContent { get; set; }
        public DbSet<Test> Test { get; set; }
        public DbSet<VwTestReleaseView> VwTestReleaseView { get; set; }
        public DbSet<TestStatus> TestStatus { get; set; }
        public DbSet<IssueCriticity> IssueCriticity { get; set; }
        public DbSet<JalnetraScreen> JalnetraScreen { get; set; }
        public DbSet<JalnetraScreenTable> JalnetraScreenTable { get; set; }
        public DbSet<SystemUserScreenFilter> SystemUserScreenFilter { get; set; }

        /// <summary>
        /// These sets are part of the same model as those above; the blank line does not separate
        /// them into another context or schema.
        /// </summary>
        public DbSet<VwLastPrioritizationItemView> VwLastPrioritizationItemView { get; set; }
        public DbSet<ProjectStepWork> ProjectStepWork { get; set; }
        public DbSet<ProjectTemplate> ProjectTemplate { get; set; }
        public DbSet<ProjectStepTemplate> ProjectStepTemplate { get; set; }
        public DbSet<ResourceAbsence> ResourceAbsence { get; set; }
        public DbSet<VwResourceAbsenceView> VwResourceAbsenceView { get; set; }
        public DbSet<PivotDataSource> PivotDataSource { get; set; }
        public DbSet<SystemUserPivotFilter> SystemUserPivotFilter { get; set; }
        public DbSet<ProjectTemplateVitalStep> ProjectTemplateVitalStep { get; set; }
        public DbSet<AuditTrail> AuditTrail { get; set; }
        public DbSet<EventType> EventType { get; set; }
        public DbSet<SystemUserProjectStepTree> SystemUserProjectStepTree { get; set; }
        public DbSet<SupportTemplateVitalStep> SupportTemplateVitalStep { get; set; }
        public DbSet<ProjectBaseline> ProjectBaseline { get; set; }
        public DbSet<ProjectStepBaseline> ProjectStepBaseline { get; set; }
        public DbSet<ProjectCostCalcMethod> ProjectCostCalcMethod { get; set; }
        public DbSet<EventStepPredecessor> EventStepPredecessor { get; set; }
        public DbSet<EventStepResource> EventStepResource { get; set; }
        public DbSet<EventStepWarnWhenDelayed> EventStepWarnWhenDelayed { get; set; }
        /// <summary>
        /// Last mapped set; a new entity type needs a property here and a configuration added at
        /// the end of OnModelCreating.
        /// </summary>
        public DbSet<SystemMail> SystemMail { get; set; }
        #endregion Mapping Entities
        /// <summary>
        /// Persists all pending inserts, updates and deletes tracked by this context in a single
        /// SaveChanges call, which Entity Framework runs inside one transaction. Only the two
        /// exception types caught below are logged; any other failure, such as DbUpdateException or
        /// a concurrency conflict, passes to the caller without an entry here.
        /// </summary>
        public virtual void Commit()
        {
            try
            {
                // The row count returned by SaveChanges is discarded. Validation runs before any
                // SQL is sent, so a validation failure means nothing was written; a command
                // failure aborts the transaction, so no partial save remains.
                SaveChanges();
            }

            catch (System.Data.Entity.Core.EntityCommandExecutionException e)
            {
                // Logs the whole exception with this context's runtime type as the source, so a
                // derived context is reported under its own type name.
                _log.LogError(GetType(), e);
                // A bare throw keeps the original stack trace; logging does not swallow the
                // failure, and the caller must still handle it.
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // The default message of a validation exception only points to
                // EntityValidationErrors and lists no property errors. The exception is therefore
                // turned into text by the extension method before logging, which uses the LogError
                // overload that takes a string.
                _log.LogError(GetType(), e.DbEntityValidationExceptionToString());
                // Rethrown unchanged, so callers can still read EntityValidationErrors from the
                // original exception object.
                throw;
            }
        }
        /// <summary>
        /// Sets Database.Log to a delegate that ignores its argument. From this call on, Entity
        /// Framework still formats each generated SQL command and its timing as text and passes it
        /// to the handler, which discards it, so nothing is written anywhere.
        /// </summary>
        public virtual void LogDebug()
        {
            Database.Log = (s) => { };
        }

        /// <summary>
        /// Runs only when the model for this context type is first built; Entity Framework caches
        /// the result for the process. Edits here take effect only after a restart, not for the
        /// next context instance.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base implementation adds nothing, but calling it first keeps any conventions a
            // base class might add ahead of those registered here.
            base.OnModelCreating(modelBuilder);
            // Registers store functions for this context type under the dbo schema. The
            // CodeFirstStoreFunctions convention scans the type given as its argument for methods
            // marked as database functions and adds them to the model, so those methods must be
            // declared on this class, or the type argument changed, for them to be found.
            modelBuilder.Conventions.Add(new FunctionsConvention<JALNETRAEntities>("dbo"));

            // One configuration per entity type: each object holds the table, key, column and
            // relationship mapping for its type. Registering a second configuration for a type
            // already added makes the model build fail.
            modelBuilder.Configurations.Add(new AreaConfiguration());
            modelBuilder.Configurations.Add(new AreaContactConfiguration());
            modelBuilder.Configurations.Add(new AreaContactDeviceConfiguration());
            modelBuilder.Configurations.Add(new AreaXSystemConfiguration());
            // Registration order does not change the model, since Entity Framework builds it only
            // after OnModelCreating returns; the list roughly follows the DbSet order above only
            // for readability.
            modelBuilder.Configurations.Add(new BudgetStatusConfiguration());
            modelBuilder.Configurations.Add(new CalendarTypeConfiguration());
            modelBuilder.Configurations.Add(new CompanyConfiguration());
            modelBuilder.Configurations.Add(new ContactTypeConfiguration());
            modelBuilder.Configurations.Add(new ContractConfiguration());
            modelBuilder.Configurations.Add(new ContractCrossAreaConfiguration());
            modelBuilder.Configurations.Add(new ContractCrossInstanceConfiguration());
            modelBuilder.Configurations.Add(new ContractEventConfiguration());
            modelBuilder.Configurations.Add(new ContractEventFileConfiguration());
            modelBuilder.Configurations.Add(new ContractEventStepConfiguration());
            modelBuilder.Configurations.Add(new ContractEventStepActionConfiguration());
            modelBuilder.Configurations.Add(new ContractEventStepFileConfiguration());
            modelBuilder.Configurations.Add(new ContractEventStepStatusConfiguration());
            // ContractType is registered before ContractStatus here, the reverse of the DbSet
            // order; this has no effect on the model.
            modelBuilder.Configurations.Add(new ContractTypeConfiguration());
            modelBuilder.Configurations.Add(new ContractStatusConfiguration());
            modelBuilder.Configurations.Add(new EventStepTemplateConfiguration());
            modelBuilder.Configurations.Add(new EventTemplateConfiguration());
            modelBuilder.Configurations.Add(new EventTriggerConfiguration());
            modelBuilder.Configurations.Add(new EventStepTemplatePredecessorConfiguration());
            modelBuilder.Configurations.Add(new EventStepTemplateResourceConfiguration());
            modelBuilder.Configurations.Add(new EventStepTemplateWarnWhenDelayedConfiguration());
            modelBuilder.Configurations.Add(new CountryConfiguration());
            modelBuilder.Configurations.Add(new CurrencyConfiguration());
            modelBuilder.Configurations.Add(new JalnetraLanguageConfiguration());
            modelBuilder.Configurations.Add(new JalnetraSystemConfiguration());
            modelBuilder.Configurations.Add(new FeatureConfiguration());
            modelBuilder.Configurations.Add(new FeatureGroupConfiguration());
            modelBuilder.Configurations.Add(new FeatureTranslationConfiguration());
            modelBuilder.Configurations.Add(new FeatureTypeConfiguration());
            modelBuilder.Configurations.Add(new HolidayConfiguration());
            modelBuilder.Configurations.Add(new InstanceConfiguration());
            modelBuilder.Configurations.Add(new LocationConfiguration());
            modelBuilder.Configurations.Add(new MeetingStatusConfiguration());
            modelBuilder.Configurations.Add(new ParticipantConfiguration());
            modelBuilder.Configurations.Add(new PermissionConfiguration());
            // Prioritization types are registered as a group; PrioritizationItemProject comes
            // before PrioritizationItemSystem here, the reverse of the DbSet order, with no
            // effect.
            modelBuilder.Configurations.Add(new PrioritizationConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemResourceConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemActionConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemActionResourceConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemScoreConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationScoreConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemCrossInstanceConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemCrossAreaConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemProjectConfiguration());
            modelBuilder.Configurations.Add(new PrioritizationItemSystemConfiguration());
            modelBuilder.Configurations.Add(new ProjectCriticityConfiguration());
            modelBuilder.Configurations.Add(new ProjectDifficultyConfiguration());
            modelBuilder.Configurations.Add(new ProjectStatusConfiguration());
            modelBuilder.Configurations.Add(new ProjectTypeConfiguration());
            modelBuilder.Configurations.Add(new PropertyEntityConfiguration());
            modelBuilder.Configurations.Add(new StaticDataConfiguration());
            modelBuilder.Configurations.Add(new StaticDataValueConfiguration());
            modelBuilder.Configurations.Add(new StaticDataValueTranslationConfiguration());
            modelBuilder.Configurations.Add(new SupplierConfiguration());
            modelBuilder.Configurations.Add(new SupplierContactConfiguration());
            modelBuilder.Configurations.Add(new SupplierContactDeviceConfiguration());
            modelBuilder.Configurations.Add(new SystemEntityConfiguration());
            modelBuilder.Configurations.Add(new SystemGroupConfiguration());
            modelBuilder.Configurations.Add(new SystemTypeConfiguration());
            modelBuilder.Configurations.Add(new SystemUserConfiguration());
            modelBuilder.Configurations.Add(new SystemProfileConfiguration());
            modelBuilder.Configurations.Add(new SystemUserPropertyConfiguration());
            modelBuilder.Configurations.Add(new TimeUnitConfiguration());
            modelBuilder.Configurations.Add(new TimeUnitConversionConfiguration());
            // ProjectConfiguration sits apart from the other project types, but relationships
            // between them are resolved across all configurations when the model is built.
            modelBuilder.Configurations.Add(new ProjectConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireItemConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireItemOptionConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireItemTypeConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireItemAnswerConfiguration());
            modelBuilder.Configurations.Add(new QuestionaireItemAnswerAuditConfiguration());
            modelBuilder.Configurations.Add(new BudgetConfiguration());
            modelBuilder.Configurations.Add(new BudgetItemConfiguration());
            modelBuilder.Configurations.Add(new BudgetItemTypeConfiguration());
            modelBuilder.Configurations.Add(new JalnetraTableConfiguration());
            modelBuilder.Configurations.Add(new JalnetraColumnConfiguration());
            modelBuilder.Configurations.Add(new JalnetraSchemaConfiguration());
            modelBuilder.Configurations.Add(new CostCenterConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepPredecessorConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepTriggerConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepResourceConfiguration());
            modelBuilder.Configurations.Add(new ResourceTypeConfiguration());
            modelBuilder.Configurations.Add(new ReleaseConfiguration());
            modelBuilder.Configurations.Add(new ReleaseContentConfiguration());
            modelBuilder.Configurations.Add(new TestConfiguration());
            // Configurations for types whose names start with Vw are registered the same way as
            // the others; their mapping and keys come only from those configuration classes.
            modelBuilder.Configurations.Add(new VwTestReleaseViewConfiguration());
            modelBuilder.Configurations.Add(new TestStatusConfiguration());
            modelBuilder.Configurations.Add(new IssueCriticityConfiguration());
            modelBuilder.Configurations.Add(new VwLastPrioritizationItemViewConfiguration());
            modelBuilder.Configurations.Add(new JalnetraScreenConfiguration());
            modelBuilder.Configurations.Add(new JalnetraScreenTableConfiguration());
            // Screen and filter configurations close the first block; the group after the blank
            // line mirrors the later DbSet group.
            modelBuilder.Configurations.Add(new SystemUserScreenFilterConfiguration());

            // Later group of registrations, matching the DbSet properties added after the blank
            // line in the property list.
            modelBuilder.Configurations.Add(new ProjectStepWorkConfiguration());
            modelBuilder.Configurations.Add(new ProjectTemplateConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepTemplateConfiguration());
            modelBuilder.Configurations.Add(new ResourceAbsenceConfiguration());
            modelBuilder.Configurations.Add(new VwResourceAbsenceViewConfiguration());
            modelBuilder.Configurations.Add(new PivotDataSourceConfiguration());
            modelBuilder.Configurations.Add(new SystemUserPivotFilterConfiguration());
            modelBuilder.Configurations.Add(new ProjectTemplateVitalStepConfiguration());
            // AuditTrail is part of the same model, so its rows are saved in the same transaction
            // as the other changes when Commit runs.
            modelBuilder.Configurations.Add(new AuditTrailConfiguration());
            modelBuilder.Configurations.Add(new EventTypeConfiguration());
            modelBuilder.Configurations.Add(new SystemUserProjectStepTreeConfiguration());
            modelBuilder.Configurations.Add(new SupportTemplateVitalStepConfiguration());
            modelBuilder.Configurations.Add(new ProjectBaselineConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepBaselineConfiguration());
            modelBuilder.Configurations.Add(new ProjectCostCalcMethodConfiguration());
            modelBuilder.Configurations.Add(new EventStepPredecessorConfiguration());
            modelBuilder.Configurations.Add(new EventStepResourceConfiguration());
            modelBuilder.Configurations.Add(new EventStepWarnWhenDelayedConfiguration());
            // Last registration; any new entity type needs a matching line added here as well as a
            // DbSet property.
            modelBuilder.Configurations.Add(new SystemMailConfiguration());
        }
    }
}
