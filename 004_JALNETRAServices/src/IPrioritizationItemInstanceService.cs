/*
 * Defines a WCF contract with one read and one write over a list of prioritization item ids. The
 * write also takes a list of instance ids and a systemUser string.
 */
using JALNETRA.DataTransfer.PrioritizationItemInstance;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemInstanceService
    {
        [OperationContract]
        DTOPrioritizationItemInstanceGroup GetPrioritizationItemWithInstances
                (List<int> prioritizationItemIds);

        [OperationContract]
        void SavePrioritizationItemWithInstances
            (List<int> prioritizationItemIds, List<int> instanceIds, string systemUser);
    }
}
