/*
 * Maps questionnaires, their items, the item options and the stored answers between repository
 * entities and DTOs, and replaces stored answers from submitted DTOs. Every lookup goes through
 * the questionnaire repository and follows navigation properties down to items, options and
 * answers. Answer changes go to the answer repository and are only committed when Save calls the
 * unit of work, which SaveAnswersItemsById does once after all its deletes and adds. Both
 * constructors build the answer repository on the same database factory as the unit of work.
 */
using AutoMapper;
using JALNETRA.Data;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.DataTransfer.Questionaire;
using JALNETRA.Services;
using JALNETRA.Common.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNETRA.Services
{
    public class QuestionaireService : IQuestionaireService
    {
        private readonly IQuestionaireRepository _QuestionaireRepository;
        private readonly IQuestionaireItemAnswerRepository   _QuestionaireItemAnswerRepository;
        private readonly IQuestionaireItemRepository _QuestionaireItemRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly LogManager _log = new LogManager();
        /// <summary>
        /// Only the unit of work and questionnaire repository are supplied here; the answer
        /// repository is built on the unit of work's factory, so Save commits what it changes.
        /// </summary>
        public QuestionaireService(IUnitOfWork unitOfWork, IQuestionaireRepository QuestionaireRepository)
        {
            this._unitOfWork = unitOfWork;
            this._QuestionaireRepository = QuestionaireRepository;
            IDatabaseFactory databaseFactory = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            this._QuestionaireItemAnswerRepository = new QuestionaireItemAnswerRepository(databaseFactory);
        }

        /// <summary>
        /// Builds one DatabaseFactory and hands it to the unit of work and to every repository, so
        /// they all share the factory that Commit works through.
        /// </summary>
        public QuestionaireService()
        {
            IDatabaseFactory databaseFactory = new DatabaseFactory();
            this._unitOfWork = new UnitOfWork(databaseFactory);
            this._QuestionaireRepository = new QuestionaireRepository(databaseFactory);
            this._QuestionaireItemRepository = new QuestionaireItemRepository(databaseFactory);
            this._QuestionaireItemAnswerRepository = new QuestionaireItemAnswerRepository(databaseFactory);
        }

        /// <summary>
        /// The DTOs carry Id, Name and Purpose only, with JalnetraTableId left at its default, and
        /// they are sorted by Name ascending.
        /// </summary>
        public IEnumerable<DTOQuestionaire> GetAll()
        {
            return _QuestionaireRepository.GetAll().Select(x => new DTOQuestionaire
            {
                Id = x.Id,               
                Name = x.Name,
                Purpose = x.Purpose
            }).OrderBy(o => o.Name);
        }        

        /// <summary>
        /// Active is compared with the string "Y", so any other value, null included, leaves a
        /// questionnaire out.
        /// </summary>
        public IEnumerable<DTOQuestionaire> GetAllActives()
        {
            string active = 'Y'.ToString();
            return _QuestionaireRepository.GetMany(x => x.Active == active).Select(x => new DTOQuestionaire
            {
                Id = x.Id,
                Name = x.Name,
                Purpose = x.Purpose
            }).OrderBy(o => o.Name);
        }

        /// <summary>
        /// A null or empty term returns every questionnaire. Any other term keeps those whose Name
        /// or Purpose contains it as a substring.
        /// </summary>
        public IEnumerable<DTOQuestionaire> GetByTerm(string term, string sortBy, bool sortDirection)
        {
            var result = (string.IsNullOrEmpty(term)) ?
                               _QuestionaireRepository.GetAll().Select(x => new DTOQuestionaire
                               {                                   
                                   Id = x.Id,                                     
                                   Name = x.Name,
                                   Purpose = x.Purpose
                               }) :
                               _QuestionaireRepository.GetMany(x => (x.Name.Contains(term)
                                   || x.Purpose.Contains(term)) ).Select(x => new DTOQuestionaire
                                   {                                       
                                       Id = x.Id,                                        
                                       Name = x.Name,
                                       Purpose = x.Purpose
                                   }
                                   );

            // Only an empty string picks the default order below. A null sortBy still goes to the
            // OrderBy(sortBy, sortDirection) extension.
            if (sortBy != "")
            {
                return result.OrderBy(sortBy, sortDirection);
            }

            // The default order is Name descending, with ties broken by Purpose ascending.
            return result.OrderByDescending(x => x.Name).ThenBy(t => t.Purpose);

        }

        /// <summary>
        /// Unlike GetByJalnetraTable and GetByName, the DTO built here leaves JalnetraTableId
        /// unset.
        /// </summary>
        public DTOQuestionaire Get(int id)
        {
            var x = _QuestionaireRepository.GetById(id);            
            var DTO = new DTOQuestionaire
                {
                    Id = x.Id,                   
                    Purpose = x.Purpose,                   
                    Name = x.Name
                };

            return DTO;
        }

        /// <summary>
        /// This is private and is called only at the end of SaveAnswersItemsById, so all the
        /// deletes and adds made there go into a single commit.
        /// </summary>
        private void Save()
        {
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Items come back in DisplayOrder order, and only answers whose ObjectId and JalnetraTableId
        /// both match the arguments are attached. With objectId 7 and table 3, an answer stored for
        /// object 7 in table 4 is left out.
        /// </summary>
        public IEnumerable<DTOQuestionaireItem> GetAllItemsById(int questionaireId, int jalnetraTableId, int objectId)
        {
            // Options and Answers are built with ToList for each item, but the outer sequence has
            // no ToList. It is only projected when the caller enumerates it.
            return _QuestionaireRepository.GetById(questionaireId).QuestionaireItem
                .OrderBy(o => o.DisplayOrder)
                .Select(x => new DTOQuestionaireItem
                {
                    Id = x.Id,
                    DataLenght = x.DataLenght,
                    DataType = x.DataType,
                    DefaultVal = x.DefaultVal,
                    HtmlCode = x.HtmlCode,
                    Name = x.Name,
                    Value = x.Value,
                    Required = x.Required,
                    Validate = x.Validate,
                    Options = x.QuestionaireItemOption.Select(k => new DTOQuestionaireItemOption {
                        Id = k.Id,
                        Name = k.Name,
                        Value = k.Value,
                        HtmlCode = k.HtmlCode,
                        QuestionaireItemId = k.QuestionaireItemId
                    }).ToList(),
                    Answers = x.QuestionaireItemAnswer.Where(q => q.ObjectId == objectId && q.JalnetraTableId == jalnetraTableId)
                            .Select(a => new DTOQuestionaireItemAnswer {
                                JalnetraTableId = a.JalnetraTableId,
                                Id = a.Id,
                                ObjectId = a.ObjectId,
                                QuestionaireItemId = a.QuestionaireItemId,
                                Value = a.Value,
                                CreatedAt = a.CreationAt,
                                CreatedBy = a.CreatedBy
                            }).ToList(),
                    QuestionaireItemTypeName = x.QuestionaireItemType.Name
                });
        }

        /// <summary>
        /// Only answers whose QuestionaireItemId belongs to this questionnaire are written. For
        /// example, with items 5 and 6 and answers for items 5 and 99, item 5 is replaced, the
        /// answer for 99 is ignored and item 6 is left as it was.
        /// </summary>
        public void SaveAnswersItemsById(int questionaireId, IEnumerable<DTOQuestionaireItemAnswer> answers, string systemUserLogin)
        {
            foreach (var item in _QuestionaireRepository.GetById(questionaireId).QuestionaireItem)
            {                
                // Items that have no submitted answer are skipped, and their stored answers stay
                // untouched.
                if (answers.Where(a => a.QuestionaireItemId == item.Id).Any())
                {
                    foreach (var a in answers.Where(a => a.QuestionaireItemId == item.Id))
                    {
                        // An answer with a null Value changes nothing, so the earlier stored
                        // answer for that object, table and item survives.
                        if (a.Value != null)
                        {
                            // Any stored answer for the same object, table and item is removed
                            // before the new one is added. That keeps this method from piling up
                            // duplicates for the same triple.
                            _QuestionaireItemAnswerRepository.Delete(x => x.ObjectId == a.ObjectId &&
                                x.JalnetraTableId == a.JalnetraTableId &&
                                x.QuestionaireItemId == a.QuestionaireItemId);                            
                            
                            // CreatedBy and CreationAt come from the caller's login and the
                            // server's local clock, not from the DTO's CreatedBy and CreatedAt.
                            _QuestionaireItemAnswerRepository.Add(new QuestionaireItemAnswer
                            {
                                QuestionaireItemId = a.QuestionaireItemId,
                                ObjectId = a.ObjectId,
                                JalnetraTableId = a.JalnetraTableId,
                                Value = a.Value,
                                CreatedBy = systemUserLogin,
                                CreationAt = DateTime.Now
                            });
                        }

                    }
                }
            }
            Save();
        }
        
        /// <summary>
        /// The match is on the linked JalnetraTable's Name. When several questionnaires match, the
        /// first one returned is used, and no match returns null without logging.
        /// </summary>
        public DTOQuestionaire GetByJalnetraTable(string jalnetraTable)
        {
            var questionaire = _QuestionaireRepository.GetMany(x => x.JalnetraTable.Name == jalnetraTable).FirstOrDefault();
            if (questionaire == null) return null;

            return new DTOQuestionaire
            {
                Id = questionaire.Id,
                Purpose = questionaire.Purpose,
                Name = questionaire.Name,                
                JalnetraTableId = questionaire.JalnetraTableId
            };
        }

        public DTOQuestionaire GetByName(string name)
        {
            // Name has to match exactly. A miss is logged as an error before null is returned,
            // which GetByJalnetraTable does not do.
            var questionaire = _QuestionaireRepository.GetMany(x => x.Name == name).FirstOrDefault();
            if (questionaire == null)
            {  
                _log.LogError(GetType(), string.Format("Questionaire Not Found : {0}", name));
                return null;
            }

            return new DTOQuestionaire
            {
                Id = questionaire.Id,
                Purpose = questionaire.Purpose,
                Name = questionaire.Name,
                JalnetraTableId = questionaire.JalnetraTableId
            };
        }
    }
}
