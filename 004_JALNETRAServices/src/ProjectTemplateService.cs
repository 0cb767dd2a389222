/*
 * Exposes project templates as a per-call WCF service, converting between ProjectTemplate entities
 * and DTOProjectTemplate objects through AutoMapper or a hand-written projection. Reads skip
 * soft-deleted templates by checking DisabledAt, and Delete sets that field instead of removing
 * the row. Creating a template also builds its step tree: the template is committed first, then a
 * root step template is added and committed, and then one child step is staged for each vital step
 * entry before a final commit. All repositories share one database factory with the unit of work,
 * so Save commits whatever any of them has staged.
 */
using System.Collections.Generic;
using JALNETRA.Services.Mappings;
using AutoMapper;
using JALNETRA.Data.Repositories;
using JALNETRA.DataTransfer.ProjectTemplate;
using System.Linq;
using JALNETRA.Domain.Entities;
using System;
using System.Linq.Expressions;
using JALNETRA.Data.Infrastructure;
using System.ServiceModel;
using System.ServiceModel.Activation;
using JALNETRA.Data;

namespace JALNETRA.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [AutomapServiceBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ProjectTemplateService : IProjectTemplateService
    {
        private readonly IProjectTemplateRepository _ProjectTemplateRepository;
        private readonly IProjectStepTemplateRepository _ProjectStepTemplateRepository;
        private readonly IProjectStatusRepository _ProjectStatusRepository;
        private readonly IProjectTemplateVitalStepRepository _ProjectTemplateVitalStepRepository;
        private readonly IUnitOfWork _unitOfWork;


        /// <summary>
        /// Takes the unit of work and the template repository from the caller, and builds the other
        /// three repositories on the database factory obtained from that unit of work, so its
        /// Commit covers their changes as well.
        /// </summary>
        public ProjectTemplateService(IUnitOfWork unitOfWork, IProjectTemplateRepository ProjectTemplateRepository)
        {
            _unitOfWork = unitOfWork;
            _ProjectTemplateRepository = ProjectTemplateRepository;
            IDatabaseFactory df = UnitOfWork.DatabaseFactoryOf(unitOfWork);
            _ProjectStatusRepository = new ProjectStatusRepository(df);
            _ProjectTemplateVitalStepRepository = new ProjectTemplateVitalStepRepository(df);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(df);
        }

        /// <summary>
        /// Used when nothing is injected; one new DatabaseFactory backs the unit of work and all
        /// four repositories.
        /// </summary>
        public ProjectTemplateService()
        {
            IDatabaseFactory df = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(df);
            _ProjectTemplateRepository = new ProjectTemplateRepository(df);
            _ProjectStepTemplateRepository = new ProjectStepTemplateRepository(df);
            _ProjectStatusRepository = new ProjectStatusRepository(df);
            _ProjectTemplateVitalStepRepository = new ProjectTemplateVitalStepRepository(df);
        }


      public IEnumerable<DTOProjectTemplate> GetAll()
    {

        var projectTemplate = _ProjectTemplateRepository.GetAll();

        IEnumerable<DTOProjectTemplate> resources = Mapper.Map<IEnumerable<DTOProjectTemplate>>(projectTemplate);

        return resources;
    }

       public IEnumerable<DTOProjectTemplate> GetAllActive()
    {


        // Templates with a null DisabledAt are active; Delete fills that field.
        var projectTemplate = _ProjectTemplateRepository.GetMany(g => g.DisabledAt == null);

        IEnumerable<DTOProjectTemplate> resources = Mapper.Map<IEnumerable<DTOProjectTemplate>>(projectTemplate);

        return resources;
    }

        public IEnumerable<DTOProjectTemplate> GetByTerm(string term, string sortBy, bool sortDirection)
        {

            IEnumerable<ProjectTemplate> projectTemplate;

            // A null or empty term skips text matching and returns every active template;
            // otherwise a template matches when the term occurs in its Title or its Description.
            if (String.IsNullOrEmpty(term))
            {
                projectTemplate = _ProjectTemplateRepository.GetMany(x => x.DisabledAt == null);
            }
            else
            {
                projectTemplate = _ProjectTemplateRepository.GetMany(x => (x.Title.Contains(term) || x.Description.Contains(term)) && x.DisabledAt == null);
            }

            // Projected by hand rather than through the mapper, filling InstanceName from the
            // related Instance's Name.
            IEnumerable<DTOProjectTemplate> resources = projectTemplate.Select(x => new DTOProjectTemplate()
            {
                CreatedBy = x.CreatedBy,
                CreationAt = x.CreationAt,
                Description = x.Description,
                DisabledAt = x.DisabledAt,
                DisabledBy = x.DisabledBy,
                HoursByDay = x.HoursByDay,
                Id = x.Id,
                InstanceId = x.InstanceId,
                InstanceName = x.Instance.Name,
                Title = x.Title
            });

            // An empty sortBy keeps the repository's order; any other value is passed with
            // sortDirection to the OrderBy extension.
            if (sortBy != "")
            {
                return resources.OrderBy(sortBy, sortDirection);
            }

            return resources;
        }

        public DTOProjectTemplate Get(int id)
        {
            ProjectTemplate projectTemplate = _ProjectTemplateRepository.GetById(id);

            DTOProjectTemplate dtoProjectTemplate = Mapper.Map<DTOProjectTemplate>(projectTemplate);

            return dtoProjectTemplate;
        }          

        public int Add(DTOProjectTemplate dtoProjectTemplate) 
        {

            // Precondition: a status whose title contains "Not Started" must exist; the first
            // match becomes the status of every step created below.
            ProjectStatus projectStatus = _ProjectStatusRepository.GetMany(x => x.Title.Contains("Not Started")).FirstOrDefault();

            ProjectTemplate projectTemplate = new ProjectTemplate();

            projectTemplate = Mapper.Map<ProjectTemplate>(dtoProjectTemplate);

            _ProjectTemplateRepository.Add(projectTemplate);

            // Committed before the steps are built because each step template copies
            // projectTemplate.Id as its ProjectTemplateId.
            Save();

            ProjectStepTemplate stepTemplateRoot = AddProjectStepTemplateRoot(projectTemplate, projectStatus);
            AddStepsVitalTemplate(projectTemplate, stepTemplateRoot, projectStatus);

       

            // Commits the vital steps, which AddStepsVitalTemplate only stages. With three vital
            // step entries the template ends with four step templates: the root plus three
            // children.
            Save();

            return projectTemplate.Id;   

        }

        public void Delete(int id, string user)
        {

            ProjectTemplate projectTemplate = _ProjectTemplateRepository.GetById(id);
            // Soft delete: the row stays, but GetAllActive and GetByTerm skip it from now on.
            projectTemplate.DisabledBy = user;
            projectTemplate.DisabledAt = DateTime.Now;
       
            _ProjectTemplateRepository.Update(projectTemplate);
            Save();
        }

        public void Edit(DTOProjectTemplate dtoProjectTemplate)
        {


            // The new instance is replaced by the mapper's result, so the update writes an entity
            // built entirely from the DTO's values.
            ProjectTemplate projectTemplate = new ProjectTemplate();

            projectTemplate = Mapper.Map<ProjectTemplate>(dtoProjectTemplate);

            _ProjectTemplateRepository.Update(projectTemplate);

            Save();

 
        }

     

        /// <summary>
        /// Commits every change staged through the shared unit of work, whichever repository staged
        /// it.
        /// </summary>
        public void Save()
        {
            _unitOfWork.Commit();
        }


        private ProjectStepTemplate AddProjectStepTemplateRoot(ProjectTemplate projectTemplate, ProjectStatus projectStatus)
        {
        

            // The root is marked by a null ParentId and StepType "R", and takes the template's
            // title as its name along with its creator and creation time.
            ProjectStepTemplate stepTemplateRoot = new ProjectStepTemplate()
            {
                ProjectStepStatusId = projectStatus.Id,
                ParentId = null,
                ProjectTemplateId = projectTemplate.Id,
                Name = projectTemplate.Title,
                CreatedBy = projectTemplate.CreatedBy,
                CreationAt = projectTemplate.CreationAt,
                StepType = "R"
            };

            _ProjectStepTemplateRepository.Add(stepTemplateRoot);

            // Saved here so that stepTemplateRoot.Id is available as the ParentId of the vital
            // steps.
            Save();

            return stepTemplateRoot;

        }

        private void AddStepsVitalTemplate(ProjectTemplate projectTemplate, ProjectStepTemplate stepTemplateRoot, ProjectStatus projectStatus)
        {

            // Every vital step entry is read, with no filter, in ascending OrderBy order.
            IEnumerable<ProjectTemplateVitalStep> vitalsSteps = _ProjectTemplateVitalStepRepository.GetAll().OrderBy(o => o.OrderBy);

            foreach (var vitalStep in vitalsSteps)
            {
            

                // Estimates, ordering, units, notes and testing fields come from the vital step
                // entry, while parent, template, status and creation fields come from the new
                // template and its root.
                ProjectStepTemplate projectTemplateVitalStep = new ProjectStepTemplate()
                {
                    EstimatedWorkInHour = vitalStep.EstimatedWorkInHour,
                    EstimatedWork = vitalStep.EstimatedWork,
                    EstimatedCost = vitalStep.EstimatedCost,
                    ThenBy = vitalStep.ThenBy,
                    OrderBy = vitalStep.OrderBy,
                    CurrencyId = vitalStep.CurrencyId,
                    TimeUnitId = vitalStep.TimeUnitId,
                    CreatedBy = projectTemplate.CreatedBy,
                    CreationAt = projectTemplate.CreationAt,
                    Name = vitalStep.Name,
                    Note = vitalStep.Note,
                    Outstanding = vitalStep.Outstanding,
                    ParentId = stepTemplateRoot.Id,
                    ProjectTemplateId = projectTemplate.Id,
                    ProjectStepStatusId = projectStatus.Id,
                    Publish = vitalStep.Publish,
                    StepType = vitalStep.StepType,
                    Testeable = vitalStep.Testeable,
                    UnitTestScript = vitalStep.UnitTestScript
                };

                // Only staged here; Add commits these with its final Save.
                _ProjectStepTemplateRepository.Add(projectTemplateVitalStep);

            }

        }

    }
}
