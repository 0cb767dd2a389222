/*
 * Repeats the answer fields of QuestionaireItemAnswer and adds LastModifiedBy and LastModifiedAt,
 * linked to the same questionnaire item. The constructor sets both timestamps to local time.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class QuestionaireItemAnswerAudit
    {
        public string LastModifiedBy { get; set; }
        public System.DateTime LastModifiedAt { get; set; }
        public int Id { get; set; }
        public int QuestionaireItemId { get; set; }
        public int JalnetraTableId { get; set; }
        public Nullable<int> InstanceId { get; set; }
        public int ObjectId { get; set; }
        public string Value { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual QuestionaireItem QuestionaireItem { get; set; }
        /// <summary>
        /// Each timestamp calls DateTime.Now separately, so the two can differ by a few ticks.
        /// Assign both from one value wherever they must match.
        /// </summary>
        public QuestionaireItemAnswerAudit()
        {
            LastModifiedAt = System.DateTime.Now;
            CreationAt = System.DateTime.Now;
        }

    }


}
