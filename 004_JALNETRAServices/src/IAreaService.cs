/*
 * WCF service contract for areas and the records under them: area contacts and each contact's
 * devices. Reads return DTOs, including tree-view shapes for term searches and for active-area
 * lists. Writes take a DTO or an id. Clients are generated from this contract, so changing a
 * member's name, parameters or return type changes what they depend on.
 */
using JALNETRA.DataTransfer.Area;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    /// <summary>
    /// ServiceContract exposes the interface through WCF. Only members marked OperationContract
    /// become part of the service.
    /// </summary>
    [ServiceContract]                                                              
    public interface IAreaService                                                  
    {                                                                              
        [OperationContract]                                                        
        IEnumerable<DTOArea> GetAll();

        [OperationContract]
        IEnumerable<DTOArea> GetAllActive();
                                                                                   
        /// <summary>
        /// Term search returns tree-view DTOs, not DTOArea. sortBy is a string and sortDirection a
        /// bool, as in the contact and device listings below.
        /// </summary>
        [OperationContract]                                                        
        IEnumerable<DTOAreaTreeView> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        IEnumerable<DTOAreaTreeView> GetAllTreeView(); 
        
        [OperationContract]
        IEnumerable<DTOAreaTreeView> GetAllTreeViewActive();
        
        /// <summary>
        /// Both user-filtered lists take the user as a plain string.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOAreaTreeView> GetAllTreeViewActiveByUser(string user);
        
        [OperationContract]
        IEnumerable<DTOAreaTreeView> GetAllTreeViewActiveHavingDraftByUser(string user);                                                         

        [OperationContract]                                                        
        IEnumerable<DTOAreaContactType> GetContactTypes();                                                         
                                                                                   
        [OperationContract]                                                        
        DTOArea Get(int id);                                                       
                                                                                   
        /// <summary>
        /// Add and Edit return an int, while AddContactDevice and EditContactDevice return nothing.
        /// </summary>
        [OperationContract]                                                        
        int Add(DTOArea area);                                                     
                                                                                   
        /// <summary>
        /// Delete takes the acting user's login along with the id. DeleteContact and
        /// DeleteContactDevice take only the id.
        /// </summary>
        [OperationContract]                                                        
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        int Edit(DTOArea area);                                                    
                                                                                   
        [OperationContract]                                                        
        IEnumerable<DTOAreaContact> GetContactByTerm(string term, string sortBy, bool sortDirection);
                                                                                   
        /// <summary>
        /// Contacts are listed by area id. Devices, below, are listed by an areaContactId parameter
        /// even though that method's name ends in AreaId.
        /// </summary>
        [OperationContract]                                                        
        IEnumerable<DTOAreaContact> GetContactByAreaId(int areaId, string sortBy, bool sortDirection);
                                                                                   
        [OperationContract]                                                        
        DTOAreaContact GetContact(int id);                                         
                                                                                   
        [OperationContract]                                                        
        int AddContact(DTOAreaContact area);                                       
                                                                                   
        [OperationContract]                                                        
        void DeleteContact(int id);                                              

        [OperationContract]
        int EditContact(DTOAreaContact area);

        [OperationContract]
        IEnumerable<DTOAreaContactDevice> GetContactDeviceByAreaId(int areaContactId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOAreaContactDevice GetContactDevice(int id);

        [OperationContract]
        void AddContactDevice(DTOAreaContactDevice area);

        [OperationContract]
        void DeleteContactDevice(int id);

        [OperationContract]
        void EditContactDevice(DTOAreaContactDevice area);

        /// <summary>
        /// Save is a separate operation with no arguments and no result.
        /// </summary>
        [OperationContract]
        void Save();
    }
}
