/*
 * Bundles lists of nodes, users, suppliers and assets in one object; users are split into
 * IsChargeUsers and NotChargeUsers, which share one user type. Every list is null until assigned.
 */
using JALNETRA.DataTransfer.ProjectStepNodeResource;
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.ProjectStepNodeResource
{
    public class DTOProjectStepNodeGroup
    {
        #region Property

        public List<DTOProjectStepNode> ProjectStepNodes { get; set; }

        public List<DTOProjectStepNodeUser> IsChargeUsers { get; set; }

        public List<DTOProjectStepNodeUser> NotChargeUsers { get; set; }

        public List<DTOProjectStepNodeSupplier> Suppliers { get; set; }

        public List<DTOProjectStepNodeAsset> Assets { get; set; }

        #endregion
    }
}
