/*
 * Declares project-wide operations: updating project attributes at project, step or step-work
 * level, and checks on resources identified by type, id and supplier tax id.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectCommonRepository : IRepository<Project>
    {
        void UpdateProjectAttributes(int? projectId = null, int? projectStepId = null, int? projectStepWorkId = null);
        bool IsUniqueResourceInProjectStep(int projectStepId, int resourceTypeId, string resourceId, string supplierTaxId);
        bool IsResource(int resourceTypeId, string resourceId, string supplierTaxId);
    }
}
