/*
 * Describes one questionnaire item together with its selectable options and recorded answers, so
 * one object carries what is needed to show and fill the item.
 */
using System.Collections.Generic;

namespace JALNETRA.DataTransfer.Questionaire
{
    public class DTOQuestionaireItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string DefaultVal { get; set; }
        public int? DataType { get; set; }
        public int? DataLenght { get; set; }
        public string Required { get; set; }
        public string Validate { get; set; }
        public string HtmlCode { get; set; }
        /// <summary>
        /// Options and Answers start as null rather than as empty lists, so check them before
        /// iterating.
        /// </summary>
        public List<DTOQuestionaireItemOption> Options { get; set; }
        public List<DTOQuestionaireItemAnswer> Answers { get; set; }
        public string QuestionaireItemTypeName { get; set; }
    }
}
