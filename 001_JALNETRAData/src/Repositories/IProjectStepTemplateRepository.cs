/*
 * Declares a query returning the step tree view of one project template, added to the generic
 * repository.
 */
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;
using System.Collections.Generic;

namespace JALNETRA.Data.Repositories
{
    public interface IProjectStepTemplateRepository : IRepository<ProjectStepTemplate>
    {
        IEnumerable<ProjectStepTemplateTreeView> GetProjectStepTemplateTreeView(int projectTemplateId);
    }
}
