/*
 * Holds one instance with a name, purpose, owner, optional parent and audit columns. It also holds
 * eleven collections of the budgets, contracts, projects, prioritizations, questionnaires,
 * templates and system groups tied to it. The constructor marks it active and gives each
 * collection an empty list. Code can then add to any of them on a new instance without first
 * checking for null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Instance
    {
        public Instance()
        {
            this.Active = "Y";

            this.Budget = new List<Budget>();
            this.BudgetItem = new List<BudgetItem>();
            this.ContractCrossInstance = new List<ContractCrossInstance>();
            this.EventTemplate = new List<EventTemplate>();
            this.Prioritization = new List<Prioritization>();
            this.PrioritizationItemCrossInstance = new List<PrioritizationItemCrossInstance>();
            this.Project = new List<Project>();
            this.ProjectTemplate = new List<ProjectTemplate>();
            this.Questionaire = new List<Questionaire>();
            this.QuestionaireItemAnswer = new List<QuestionaireItemAnswer>();
            this.SystemGroup = new List<SystemGroup>();
        
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        /// <summary>
        /// OwnerId is a string, and SystemUser is the single user reference of this class. Setting
        /// one does not change the other in this code.
        /// </summary>
        public string OwnerId { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        /// <summary>
        /// ParentId is nullable, so an instance may stand alone with no parent.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
    
        public virtual ICollection<Budget> Budget { get; set; }
        public virtual ICollection<BudgetItem> BudgetItem { get; set; }
        public virtual ICollection<ContractCrossInstance> ContractCrossInstance { get; set; }
        public virtual ICollection<EventTemplate> EventTemplate { get; set; }
        public virtual ICollection<Prioritization> Prioritization { get; set; }
        public virtual ICollection<PrioritizationItemCrossInstance> PrioritizationItemCrossInstance { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual ICollection<ProjectTemplate> ProjectTemplate { get; set; }
        public virtual ICollection<Questionaire> Questionaire { get; set; }
        public virtual ICollection<QuestionaireItemAnswer> QuestionaireItemAnswer { get; set; }
        public virtual ICollection<SystemGroup> SystemGroup { get; set; }
        public virtual SystemUser SystemUser { get; set; }
    }
}
