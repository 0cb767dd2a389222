/*
 * Gives ResourceAbsence entities repository access and reads the [project].[vwResourceAbsenceView]
 * view through the inherited GetDynamicViewResult. The view's rows come back as untyped objects.
 */
using System.Collections.Generic;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public class ResourceAbsenceRepository : RepositoryBase<ResourceAbsence>, IResourceAbsenceRepository
    {
        public ResourceAbsenceRepository(IDatabaseFactory databaseFactory)
            : base(databaseFactory)
        {
        }

        public IEnumerable<object> GetResourceAbsenceView()
        {
            return GetDynamicViewResult("[project].[vwResourceAbsenceView]");
        }
    }
}
