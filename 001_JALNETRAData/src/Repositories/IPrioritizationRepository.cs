/*
 * Declares the Prioritization repository contract: a demand query filtered by term, instance, a
 * list of meeting statuses and user, plus cloning by id with the cloning user.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using JALNETRA.Domain.Enums;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IPrioritizationRepository : IRepository<Prioritization>
    {
        IEnumerable<Prioritization> GetLastDemandsByTermAndStatus(string term, string instance, List<Domain.Enums.MeetingStatus> listEnumStatus, string user);
        int DemandClonePrioritization(int PrioritizationId, string clonedBy);
    }
}
