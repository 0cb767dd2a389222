/*
 * Groups items and instances as two independent lists, each null until assigned.
 */
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.PrioritizationItemInstance
{
    /// <summary>
    /// This type is distinct from DTOPrioritizationItem in
    /// JALNETRA.DataTransfer.PrioritizationItem, so files that import both namespaces must qualify
    /// the name.
    /// </summary>
    public class DTOPrioritizationItem
    {
        public int Id { get; set; }
        public string PrioritizationItemTitle { get; set; }

    }
    public class DTOPrioritizationItemInstance
    {
        public int Id { get; set; }
        public string InstanceName { get; set; }
    }

    public class DTOPrioritizationItemInstanceGroup
    {
        public List<DTOPrioritizationItem> PrioritizationItems { get; set; }
        public List<DTOPrioritizationItemInstance> PrioritizationItemInstances { get; set; }
    }
}
