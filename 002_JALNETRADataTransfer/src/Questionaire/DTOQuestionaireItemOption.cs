/*
 * Holds one selectable option of a questionnaire item, tied to that item by QuestionaireItemId,
 * with a display name, a value and HTML.
 */
namespace JALNETRA.DataTransfer.Questionaire
{
    public class DTOQuestionaireItemOption
    {
        public int Id { get; set; }
        public int QuestionaireItemId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string HtmlCode { get; set; }
    }
}
