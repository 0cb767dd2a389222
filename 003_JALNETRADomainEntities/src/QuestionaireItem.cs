/*
 * Defines one question in a questionnaire. It holds an item type, a name, a value and a default,
 * an optional data type and length, required and validate flags, HTML code, a display order, a
 * data source and a query. It holds the answers, answer audit rows and options recorded for it. A
 * new item is required, validated and active, has display order 0, and has all three collections
 * empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class QuestionaireItem
    {
        public int Id { get; set; }
        public int QuestionaireId { get; set; }
        public int QuestionaireItemTypeId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string DefaultVal { get; set; }
        /// <summary>
        /// DataType and DataLenght are nullable, so an item may set neither of them.
        /// </summary>
        public Nullable<int> DataType { get; set; }
        public Nullable<int> DataLenght { get; set; }
        public string Required { get; set; }
        public string Validate { get; set; }
        /// <summary>
        /// HtmlCode is stored as text, and this class does no encoding or checking on it.
        /// </summary>
        public string HtmlCode { get; set; }
        /// <summary>
        /// DisplayOrder starts at 0 on every new item, so new items share the same position until
        /// one is assigned.
        /// </summary>
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string DataSource { get; set; }
        public string DbQuery { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ICollection<QuestionaireItemAnswer> QuestionaireItemAnswer { get; set; }
        public virtual ICollection<QuestionaireItemAnswerAudit> QuestionaireItemAnswerAudit { get; set; }
        public virtual ICollection<QuestionaireItemOption> QuestionaireItemOption { get; set; }
        public virtual Questionaire Questionaire { get; set; }
        public virtual QuestionaireItemType QuestionaireItemType { get; set; }

        /// <summary>
        /// Required, Validate and Active start as "Y", and CreationAt takes local time. The answer,
        /// audit and option lists are created empty.
        /// </summary>
        public QuestionaireItem()
        {
            Required = "Y";
            Validate = "Y";
            DisplayOrder = 0;
            Active = "Y";
            CreationAt = System.DateTime.Now;
            QuestionaireItemAnswer = new List<QuestionaireItemAnswer>();
            QuestionaireItemAnswerAudit = new List<QuestionaireItemAnswerAudit>();
            QuestionaireItemOption = new List<QuestionaireItemOption>();
        }
    }

}
