/*
 * Declares a WCF contract with one operation that returns option DTOs for a company and system
 * user id pair.
 */
using JALNETRA.DataTransfer.StaticData;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IStaticDataService
    {
        [OperationContract]
        IEnumerable<DTOOptionData> GetOptionsYesNoByUserId(string company, string systemUserId);
    }
}
