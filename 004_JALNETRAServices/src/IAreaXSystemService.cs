/*
 * WCF contract for area-to-system links. It lists, searches by term, fetches by id and filters by
 * area with a term and an optional owner flag. It also saves an area's whole set of links in one
 * call that carries the acting user's login.
 */
using JALNETRA.DataTransfer.Area;
using JALNETRA.DataTransfer.AreaXSystem;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IAreaXSystemService
    {
        [OperationContract]
        IEnumerable<DTOAreaXSystem> GetAll();
        
        [OperationContract]
        IEnumerable<DTOAreaTreeView> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOAreaXSystem Get(int id);

        [OperationContract]
        void Save();

        [OperationContract]
        IEnumerable<DTOAreaXSystem> GetAllAreaXSystemsBy(int areaId, string term, bool? isOwner);

        [OperationContract]
        void SaveAreaXSystemByAreaId(int areaId, IEnumerable<DTOAreaXSystem> areaXSystems, string systemUserLogin);
    }
}
