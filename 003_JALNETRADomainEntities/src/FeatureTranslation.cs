using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Localised name, title and purpose of a feature. The pair FeatureId and JalnetraLanguageId
    /// identifies it.
    /// </summary>
    public class FeatureTranslation
    {
        public string FeatureId { get; set; }
        public int JalnetraLanguageId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Purpose { get; set; }

        public virtual JalnetraLanguage JalnetraLanguage { get; set; }
        public virtual Feature Feature { get; set; }
    }
}
