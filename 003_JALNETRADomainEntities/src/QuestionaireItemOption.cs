/*
 * Defines one selectable option of a questionnaire item, with a name, value, HTML code, display
 * order and audit fields. A new option is active, has display order 0 and is stamped with local
 * time.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class QuestionaireItemOption
    {
        public int Id { get; set; }
        public int QuestionaireItemId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string HtmlCode { get; set; }
        /// <summary>
        /// DisplayOrder starts at 0 on every new option, so new options tie until an order is
        /// assigned.
        /// </summary>
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual QuestionaireItem QuestionaireItem { get; set; }

        public QuestionaireItemOption()
        {
            DisplayOrder = 0;
            Active = "Y";
            CreationAt = System.DateTime.Now;
        }
    }
}
