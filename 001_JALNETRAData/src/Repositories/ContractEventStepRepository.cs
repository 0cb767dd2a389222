/*
 * Fetches the step tree view of one contract event by calling a stored procedure; all other data
 * access is inherited from RepositoryBase.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
    public class ContractEventStepRepository : RepositoryBase<ContractEventStep>, IContractEventStepRepository
    {
        public ContractEventStepRepository(IDatabaseFactory databaseFactory) : base(databaseFactory) { }

        #region Functions
        public IEnumerable<ContractEventStepTreeView> GetEventStepTreeView(int EventId)
        {
            SqlParameter eventId = new SqlParameter("EventId", EventId);

            // The parameter name EventId must match @EventId in the command text. ToList runs the
            // procedure at once and maps each row to ContractEventStepTreeView by column name.
            return (DataContext.Database.SqlQuery<ContractEventStepTreeView>("conman.prEventStepTreeView @EventId", eventId)).ToList();
        }
        #endregion
    }
}
