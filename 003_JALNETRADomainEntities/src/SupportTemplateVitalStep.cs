/*
 * Describes one step of a support template, with a status, step type, texts, estimated work, time
 * unit, cost, currency, two ordering numbers and audit columns. It refers to its own type through
 * a nullable ParentId, a single reference and a collection. The constructor gives every flag,
 * number and timestamp a starting value, and starts the collection empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class SupportTemplateVitalStep
    {
        public SupportTemplateVitalStep()
        {
            this.StepType = "S";
            this.Publish = "N";
            this.Testeable = "N";
            // EstimatedWork and EstimatedWorkInHour both start at zero here and are set apart from
            // each other. This class does not work one out from the other.
            this.EstimatedWork = decimal.Zero;
            this.TimeUnitId = 1;
            this.EstimatedWorkInHour = decimal.Zero;
            this.EstimatedCost = decimal.Zero;
            this.CurrencyId = 1;
            this.OrderBy = 0;
            this.ThenBy = 0;
            // CreationAt takes the local time when the object is built. The collection of the same
            // type starts empty, so child steps can be added without a null check.
            this.CreationAt = System.DateTime.Now;
            this.SupportTemplateVitalStep2 = new List<SupportTemplateVitalStep>();
        }

        public int Id { get; set; }
        /// <summary>
        /// ParentId is nullable, so a step may have no parent.
        /// </summary>
        public Nullable<int> ParentId { get; set; }
        public int ProjectStepStatusId { get; set; }
        public string StepType { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        public string Outstanding { get; set; }
        public string UnitTestScript { get; set; }
        public string Publish { get; set; }
        public string Testeable { get; set; }
        public decimal EstimatedWork { get; set; }
        public int TimeUnitId { get; set; }
        public decimal EstimatedWorkInHour { get; set; }
        public decimal EstimatedCost { get; set; }
        public int CurrencyId { get; set; }
        public int OrderBy { get; set; }
        public int ThenBy { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        /// <summary>
        /// SupportTemplateVitalStep2 is a collection and SupportTemplateVitalStep1 is a single
        /// reference, both of this same class.
        /// </summary>
        public virtual ICollection<SupportTemplateVitalStep> SupportTemplateVitalStep2 { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual SupportTemplateVitalStep SupportTemplateVitalStep1 { get; set; }
        public virtual TimeUnit TimeUnit { get; set; }
    }
}
