/*
 * Carries a template step's key, parent, name and nullable sort keys. Its owner is typed as
 * ProjectId, not ProjectTemplateId.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepTemplate
{
    public class DTOProjectStepTemplateOrder
    {
        #region Property

        public int Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public Nullable<int> ProjectId { get; set; }

        public string Name { get; set; }

        public Nullable<int> OrderBy { get; set; }

        public Nullable<int> ThenBy { get; set; }

        #endregion
    }
}
