/*
 * Declares a ResourceAbsence query that returns its view as dynamic rows.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IResourceAbsenceRepository : IRepository<ResourceAbsence>
    {
        IEnumerable<dynamic> GetResourceAbsenceView();
    }
}
