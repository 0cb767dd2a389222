/*
 * Defines a language by Id, Name and Active, and holds the feature and static data value
 * translations written in it. Both collections start as empty lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class JalnetraLanguage
    {
        public JalnetraLanguage()
        {

this.FeatureTranslation = new List<FeatureTranslation>();
            this.StaticDataValueTranslation = new List<StaticDataValueTranslation>();
}
        public int Id { get; set; }
        public string Name { get; set; }
        public string Active { get; set; }

        public virtual ICollection<FeatureTranslation> FeatureTranslation { get; set; }
        public virtual ICollection<StaticDataValueTranslation> StaticDataValueTranslation { get; set; }
    }
}
