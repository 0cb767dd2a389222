/*
 * Fetches the step tree view of one event template through a stored procedure; all other data
 * access comes from RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class EventStepTemplateRepository : RepositoryBase<EventStepTemplate>, IEventStepTemplateRepository
    {
        public EventStepTemplateRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        #region Functions
        public IEnumerable<EventStepTemplateTreeView> GetEventStepTemplateTreeView(int EventTemplateId)
        {
            SqlParameter eventTemplateId = new SqlParameter("EventTemplateId", EventTemplateId);

            // The parameter name EventTemplateId must match @EventTemplateId in the command text.
            // ToList runs the procedure immediately and maps each returned row to
            // EventStepTemplateTreeView by column name.
            return (DataContext.Database.SqlQuery<EventStepTemplateTreeView>("conman.prEventStepTemplateTreeView @EventTemplateId", eventTemplateId)).ToList();
        }
        #endregion
    }
}
