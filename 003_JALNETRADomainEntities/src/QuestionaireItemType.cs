/*
 * Names a kind of questionnaire item with its purpose and audit fields, and lists the items of
 * that kind. A new type starts active, stamped with local time, with an empty item list.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class QuestionaireItemType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<QuestionaireItem> QuestionaireItem { get; set; }

        public QuestionaireItemType()
        {
            Active = "Y";
            CreationAt = System.DateTime.Now;
            QuestionaireItem = new List<QuestionaireItem>();
        }
    }


}
