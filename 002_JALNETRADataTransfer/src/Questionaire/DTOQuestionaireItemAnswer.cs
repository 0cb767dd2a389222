using System;

namespace JALNETRA.DataTransfer.Questionaire
{
    /// <summary>
    /// An answer to a questionnaire item for one object in the table given by JalnetraTableId.
    /// </summary>
    public class DTOQuestionaireItemAnswer
    {
        public int Id { get; set; }
        public int QuestionaireItemId { get; set; }
        public int JalnetraTableId { get; set; }
        public int? InstanceId { get; set; }
        public string Value { get; set; }
        public int ObjectId { get; set; }
        public DateTime CreatedAt { get; set; }
        public string CreatedBy { get; set; }
    }
}
