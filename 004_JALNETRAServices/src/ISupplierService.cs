/*
 * Declares the WCF contract for suppliers, their contacts and each contact's devices, forming
 * three levels with different keys. Suppliers are addressed by string id, while contacts and
 * devices use int ids. Contact listing takes a supplier id and device listing takes a contact id,
 * so a caller walks down the levels in that order. Only methods marked OperationContract are
 * exposed to clients.
 */
using JALNETRA.DataTransfer.Supplier;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISupplierService
    {
        [OperationContract]
        IEnumerable<DTOSupplier> GetAll();

        [OperationContract]
        IEnumerable<DTOSupplier> GetAllActives();

        [OperationContract]
        IEnumerable<DTOSupplier> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSupplier Get(string id);

        /// <summary>
        /// Supplier Add, Delete and Edit return a string, and Add also takes a hiredContract flag.
        /// Contact writes return int and device writes return nothing.
        /// </summary>
        [OperationContract]
        string Add(DTOSupplier Supplier, bool hiredContract);

        [OperationContract]
        string Delete(string id, string systemUserLogin);

        [OperationContract]
        string Edit(DTOSupplier Supplier);

        [OperationContract]
        void Save();

        [OperationContract]
        IEnumerable<DTOSupplierContact> GetContactBySupplierId(string supplierId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSupplierContact GetContact(int id);

        [OperationContract]
        int AddContact(DTOSupplierContact Supplier);

        [OperationContract]
        void DeleteContact(int id, string systemUserLogin);

        [OperationContract]
        int EditContact(DTOSupplierContact Supplier);


        /// <summary>
        /// Despite its name, this operation is keyed by the int supplierContactId, not by a
        /// supplier's string id.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOSupplierContactDevice> GetContactDeviceBySupplierId(int supplierContactId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSupplierContactDevice GetContactDevice(int id);

        [OperationContract]
        void AddContactDevice(DTOSupplierContactDevice Supplier);

        [OperationContract]
        void DeleteContactDevice(int id, string systemUserLogin);

        [OperationContract]
        void EditContactDevice(DTOSupplierContactDevice Supplier);


        [OperationContract]
        IEnumerable<DTOSupplierContactType> GetContactTypes();
    }
}
