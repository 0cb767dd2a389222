/*
 * Manages key/value property records with hand-written mapping between entities and DTOs. It
 * caches values in two ways: the full list under one fixed key in GetAllProperties, and each
 * single value under its own property key in GetPropertyValue. Add, Edit and Delete commit through
 * Save and then call Clear, which removes the list entry and the entry for every key still stored.
 * Delete also removes the deleted row's own key, because that row is gone before Clear reads the
 * keys.
 */
using System.Web;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.PropertyEntity;
using JALNETRA.Domain.Entities;
using Newtonsoft.Json;
using System;
using JALNETRA.Services.Mappings;
using System.ServiceModel.Activation;
using JALNETRA.Services.Cache;

namespace JALNETRA.Services
{
   

    public class PropertyEntityService : IPropertyEntityService
    {
        private readonly IPropertyEntityRepository _PropertyEntityRepository;
        private readonly IUnitOfWork _unitOfWork;

        public PropertyEntityService(IUnitOfWork unitOfWork, IPropertyEntityRepository PropertyEntityRepository)
        {
            _unitOfWork = unitOfWork;
            _PropertyEntityRepository = PropertyEntityRepository;
        }

        public PropertyEntityService()
        {
            var _databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(_databaseFactory);
            _PropertyEntityRepository = new PropertyEntityRepository(_databaseFactory);
        }

        public IEnumerable<DTOPropertyEntity> GetAll()
        {
            // This reads the repository directly, bypassing the cached list that GetAllProperties
            // keeps.
            var query = _PropertyEntityRepository.GetAll().Select(x => new DTOPropertyEntity
            {
                Id = x.Id,
                PropKey = x.PropKey,
                PropValue = x.PropValue

            });

            return query;
        }

        public IEnumerable<DTOPropertyEntity> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            // A null or empty term returns all rows. Otherwise a row matches when the term appears
            // in the key or the value.
            var q = string.IsNullOrEmpty(term) ? _PropertyEntityRepository.GetAll() :
                _PropertyEntityRepository.GetMany(x => x.PropKey.Contains(term) || x.PropValue.Contains(term));

            var query = q.Select(x => new DTOPropertyEntity
            {
                Id = x.Id,
                PropKey = x.PropKey,
                PropValue = x.PropValue

            });
            // With an empty sortBy the rows come back in repository order, because no default sort
            // is applied.
            if (sortBy != "")
              return  query.OrderBy(sortBy, sortDirection);
            return query;
        }

        public DTOPropertyEntity Get(int id)
        {
            var x = _PropertyEntityRepository.GetById(id);
            return new DTOPropertyEntity
            {
                Id = x.Id,
                PropKey = x.PropKey,
                PropValue = x.PropValue

            };
        }

        public void Add(DTOPropertyEntity x)
        {
            // Id is copied from the DTO along with the key and value.
            var PropertyEntity = new PropertyEntity
            {
                Id = x.Id,
                PropKey = x.PropKey,
                PropValue = x.PropValue
            };
            _PropertyEntityRepository.Add(PropertyEntity);
            Save();
            Clear();
        }


        public void Delete(int id)
        {
            var PropertyEntity = _PropertyEntityRepository.GetById(id);
            // This is a hard delete: the row is removed, not marked inactive.
            _PropertyEntityRepository.Delete(PropertyEntity);
            Save();
            Clear();
            // Clear reads keys after the commit, so the deleted row's key is not among them and
            // has to be removed here.
            CacheFactory.CreateNewSystemCache().Remove(PropertyEntity.PropKey);
        }

        public void Edit(DTOPropertyEntity x)
        {
            // The entity is built from the DTO alone, so the DTO's Id selects the row that gets
            // updated.
            var PropertyEntity = new PropertyEntity
            {
                Id = x.Id,
                PropKey = x.PropKey,
                PropValue = x.PropValue
            };
            _PropertyEntityRepository.Update(PropertyEntity);
            Save();
            Clear();
        }



        public void Save()
        {
            _unitOfWork.Commit();
        }


        public IEnumerable<DTOPropertyEntity> GetAllProperties()
        {
            // Clear removes this same key after each write, so the list is rebuilt after any add,
            // edit or delete.
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "systemProperties");
            
            return CacheFactory.CreateNewSystemCache().GetOrSet(cacheKey, () =>
            {

                var query = _PropertyEntityRepository.GetAll().Select(x => new DTOPropertyEntity
                {
                    Id = x.Id,
                    PropKey = x.PropKey,
                    PropValue = x.PropValue

                });

                return query;
            });
        }

        public string GetPropertyValue(string propKey)
        {
            // Each value is cached under its raw property key. Clear removes the list key and
            // these per-key entries.
            var cacheKey = propKey;

            var dto = CacheFactory.CreateNewSystemCache().GetOrSet(cacheKey, () =>
            {
                // The loader looks up the single row whose PropKey equals the requested key.
                var x = _PropertyEntityRepository.Get(p => p.PropKey == propKey);

                var dtox = new DTOPropertyEntity
                {
                    Id = x.Id,
                    PropKey = x.PropKey,
                    PropValue = x.PropValue

                };
                return dtox;
            });

            // Only the value is returned, though the whole DTO is what gets cached.
            return dto.PropValue;
        }
       

        /// <summary>
        /// Removes the cached full list and the cached value of each stored key. The next call to
        /// GetAllProperties reloads it from the repository.
        /// </summary>
        private void Clear()
        {
            var cacheKey = string.Format("com.dorlatra.jalnetra.{0}", "systemProperties");
            CacheFactory.CreateNewSystemCache().Remove(cacheKey);
            // Keys are read after the commit, so an added or edited key is included in the
            // removal.
            foreach (var key in _PropertyEntityRepository.GetAll().Select(p => p.PropKey).ToList())
                CacheFactory.CreateNewSystemCache().Remove(key);
        }


     
    }
}
