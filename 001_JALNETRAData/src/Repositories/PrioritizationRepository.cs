/*
 * Prioritization repository that adds a filtered search over the entity set and a stored-procedure
 * clone call to the base operations.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JALNETRA.Data.Repositories
{
   
    public class PrioritizationRepository : RepositoryBase<Prioritization>, IPrioritizationRepository
    {
        public PrioritizationRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory) { }

        public IEnumerable<Prioritization> GetLastDemandsByTermAndStatus(string term, string instance, List<Domain.Enums.MeetingStatus> listEnumStatus, string user)
        {
            // Throws FormatException if instance is not an integer, before any query is built.
            var instanceId = int.Parse(instance);
            // Statuses become ints to match the int-cast MeetingStatusId; an empty list matches no
            // row.
            List<int> listStatus = new List<int>();
            foreach (var enumStatus in listEnumStatus)
                listStatus.Add((int)enumStatus);

            // The query is returned unexecuted and runs only when enumerated. It keeps rows of the
            // instance or its children that have a listed status, whose area's groups hold the
            // user, and whose date is the latest listed-status date in that area.
            return _dbset.Where(x => (x.InstanceId == instanceId
                || x.Instance.ParentId == instanceId)
                   && listStatus.Contains((int)x.MeetingStatusId)
                && x.Area.SystemGroup.Any(t => t.SystemProfile.Any(s => s.SystemUser_SystemUserId.Any(m => m.Id == user)))
                && x.MeetingDate == _dbset.Where(m => m.AreaId == x.AreaId
                        && listStatus.Contains((int)m.MeetingStatusId))
                    .Max(m => m.MeetingDate))
                .Where(x => x.Id.ToString().Contains(term)
                    || x.MeetingDate.ToString().Contains(term)
                    || x.Area.Name.Contains(term)
                    || x.Instance.Name.Contains(term)
                    || x.Scope.Contains(term)
                    || x.Participant.Where(p => p.SystemUser.Name.Contains(term)
                                    || p.SystemUser.LastName.Contains(term)).Any()
                    || x.Location.Contains(term)
                    || x.MeetingStatus.Title.Contains(term)
                    || x.InstanceId.ToString().Contains(term)
                    );

        }


        public int DemandClonePrioritization(int PrioritizationId, string clonedBy)
        {
            var param1 = new SqlParameter("fromPrioritizationId", PrioritizationId);
            var param2 = new SqlParameter("clonedBy", clonedBy);

            // Returns the first int the procedure selects; First throws if it selects none.
            return DataContext.Database.SqlQuery<int>(
                 "exec demand.prDemandClonePrioritization @fromPrioritizationId,@clonedBy",
                 param1, param2
                ).ToList().First();

        }

    }
    
}
