/*
 * Each new table starts active with order 0 and four empty collections, so columns, screen links,
 * questionnaires and answers can be added to it at once.
 */
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Metadata table inside an JalnetraSchema. It owns its columns and screen links and is referenced
    /// by questionnaires and their answers.
    /// </summary>
    public class JalnetraTable
    {
        public int Id { get; set; }
        /// <summary>
        /// Non-nullable, so a table always carries a schema Id, 0 until set.
        /// </summary>
        public int JalnetraSchemaId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// Sort value; every new table starts at 0, so tables stay tied until one is given an
        /// order.
        /// </summary>
        public int NrOrder { get; set; }
    
        public virtual ICollection<JalnetraColumn> JalnetraColumn { get; set; }
        public virtual ICollection<JalnetraScreenTable> JalnetraScreenTable { get; set; }
        public virtual ICollection<Questionaire> Questionaire { get; set; }
        public virtual ICollection<QuestionaireItemAnswer> QuestionaireItemAnswer { get; set; }
        public virtual JalnetraSchema JalnetraSchema { get; set; }

        public JalnetraTable()
        {
            this.Active = "Y";
            this.NrOrder = 0;
            this.JalnetraColumn = new List<JalnetraColumn>();
            this.JalnetraScreenTable = new List<JalnetraScreenTable>();
            this.Questionaire = new List<Questionaire>();
            this.QuestionaireItemAnswer = new List<QuestionaireItemAnswer>();
        }
    }
}
