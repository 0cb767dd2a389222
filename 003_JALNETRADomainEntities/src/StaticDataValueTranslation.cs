using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Localised name of a static data value. The pair StaticDataValueId and JalnetraLanguageId
    /// identifies it.
    /// </summary>
    public class StaticDataValueTranslation
    {
        public int StaticDataValueId { get; set; }
        public int JalnetraLanguageId { get; set; }
        public string Name { get; set; }

        public virtual JalnetraLanguage JalnetraLanguage { get; set; }
        public virtual StaticDataValue StaticDataValue { get; set; }
    }
}
