/*
 * An Entity Framework context opened from the configured connection named "JALNETRALobEntities".
 * It exposes one set for each file entity, where most types come as an open and a Closed pair. On
 * model creation it registers a store-functions convention for the "dbo" schema and one
 * configuration class for each entity type. Commit wraps SaveChanges: it logs two kinds of
 * database failure through the context's own LogManager and then rethrows them to the caller.
 */
using System.Data.Entity;
using CodeFirstStoreFunctions;
using JALNETRA.Common.Log;
using JALNETRA.Data.Configuration;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data
{
    public class JALNETRALobEntities : DbContext
    {
        /// <summary>
        /// Each context instance has its own logger, used only by Commit.
        /// </summary>
        private readonly LogManager _log = new LogManager();

        /// <summary>
        /// The connection string is read by the name "JALNETRALobEntities" from configuration.
        /// </summary>
        public JALNETRALobEntities()
            : base("JALNETRALobEntities")
        {
        }

        public DbSet<PrioritizationItemFile> PrioritizationItemFile { get; set; }
        public DbSet<ClosedPrioritizationItemFile> ClosedPrioritizationItemFile { get; set; }
        public DbSet<TestFile> TestFile { get; set; }
        public DbSet<ClosedTestFile> ClosedTestFile { get; set; }
        public DbSet<ProjectFile> ProjectFile { get; set; }
        public DbSet<ProjectStepFile> ProjectStepFile { get; set; }
        public DbSet<ClosedProjectStepFile> ClosedProjectStepFile { get; set; }
        public DbSet<ClosedProjectFile> ClosedProjectFile { get; set; }
        public DbSet<ClosedContractEventFile> ClosedContractEventFile { get; set; }
        public DbSet<ClosedContractEventStepFile> ClosedContractEventStepFile { get; set; }
        public DbSet<ContractEventFile> ContractEventFile { get; set; }
        public DbSet<ContractEventStepFile> ContractEventStepFile { get; set; }

        /// <summary>
        /// Only command-execution and validation failures are logged here, and other exceptions
        /// pass through unlogged. Both catch blocks use a bare throw, so callers still get the
        /// original exception with its stack trace.
        /// </summary>
        public virtual void Commit()
        {
            try {
                SaveChanges();
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex) {
                _log.LogError(GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex) {
                // Validation errors are logged as the formatted text from
                // DbEntityValidationExceptionToString, so each entity's property errors show in
                // the log.
                _log.LogError(GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual void LogDebug()
        {
            // Assigning a delegate that does nothing means the SQL text Entity Framework hands to
            // Database.Log is dropped.
            Database.Log = s => { };
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base call runs first, so the convention and configurations below are applied to
            // the model on top of it.
            base.OnModelCreating(modelBuilder);
            // Maps store functions declared on this context type into the "dbo" schema.
            modelBuilder.Conventions.Add(new FunctionsConvention<JALNETRALobEntities>("dbo"));
            // Entity types without a configuration added here keep Entity Framework's default
            // mapping conventions.
            modelBuilder.Configurations.Add(new PrioritizationItemFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedPrioritizationItemFileConfiguration());
            modelBuilder.Configurations.Add(new TestFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedTestFileConfiguration());
            modelBuilder.Configurations.Add(new ProjectFileConfiguration());
            modelBuilder.Configurations.Add(new ProjectStepFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedProjectFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedProjectStepFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedContractEventFileConfiguration());
            modelBuilder.Configurations.Add(new ClosedContractEventStepFileConfiguration());
            modelBuilder.Configurations.Add(new ContractEventFileConfiguration());
            modelBuilder.Configurations.Add(new ContractEventStepFileConfiguration());
        }
    }
}
