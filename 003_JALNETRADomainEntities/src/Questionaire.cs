/*
 * Defines a questionnaire linked to a table through JalnetraTableId and optionally to an instance.
 * It carries layout columns, a data source, query text, an owner and audit fields. It groups its
 * question items and lists the prioritization items and projects linked to it. The constructor
 * marks it user-custom and active, with two columns and empty collections.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Questionaire
    {
        public int Id { get; set; }
        public int JalnetraTableId { get; set; }
        /// <summary>
        /// InstanceId is nullable, so a questionnaire need not belong to any instance.
        /// </summary>
        public Nullable<int> InstanceId { get; set; }
        public string IsUserCustom { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// Columns starts at 2, and nothing here limits its range.
        /// </summary>
        public int Columns { get; set; }
        public string DataSource { get; set; }
        /// <summary>
        /// DbQuery is held as plain text; this class neither checks it nor runs it.
        /// </summary>
        public string DbQuery { get; set; }
        public string OwnerId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<PrioritizationItem> PrioritizationItem { get; set; }
        public virtual ICollection<Project> Project { get; set; }
        public virtual ICollection<QuestionaireItem> QuestionaireItem { get; set; }
        public virtual JalnetraTable JalnetraTable { get; set; }
        public virtual Instance Instance { get; set; }

        /// <summary>
        /// IsUserCustom and Active become "Y", Columns becomes 2 and CreationAt takes local time.
        /// All three collections start empty, so a new questionnaire can take items without null
        /// checks.
        /// </summary>
        public Questionaire()
        {
            IsUserCustom = "Y";
            Active = "Y";
            Columns = 2;
            CreationAt = System.DateTime.Now;
            QuestionaireItem = new List<QuestionaireItem>();
            PrioritizationItem = new List<PrioritizationItem>();
            Project = new List<Project>();
        }
    }


}
