/*
 * Stores one answer value to a questionnaire item for a record in a given table, optionally scoped
 * to an instance, with audit fields. Only CreationAt gets a default, which is local time.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class QuestionaireItemAnswer
    {
        public int Id { get; set; }
        public int QuestionaireItemId { get; set; }
        public int JalnetraTableId { get; set; }
        /// <summary>
        /// InstanceId is nullable, so an answer can exist without an instance.
        /// </summary>
        public Nullable<int> InstanceId { get; set; }
        /// <summary>
        /// ObjectId is only meaningful together with JalnetraTableId, since the pair names the answered
        /// record.
        /// </summary>
        public int ObjectId { get; set; }
        /// <summary>
        /// Value is a string for every answer, whatever DataType the question declares.
        /// </summary>
        public string Value { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual JalnetraTable JalnetraTable { get; set; }
        public virtual Instance Instance { get; set; }
        public virtual QuestionaireItem QuestionaireItem { get; set; }

        public QuestionaireItemAnswer()
        {
            CreationAt = System.DateTime.Now;
        }

    }


}
