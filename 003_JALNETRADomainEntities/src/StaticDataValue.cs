/*
 * Holds one value inside a static data set with a name, a value string, a default flag, an active
 * flag and a display order. It also holds the translations of that value.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class StaticDataValue
    {
        public StaticDataValue()
        {
            // A new value starts as not the default ("N") but active ("Y"), so marking a value as
            // the default is always an explicit assignment.
            this.DefaultVal = "N";
            this.Active = "Y";

            this.StaticDataValueTranslation = new List<StaticDataValueTranslation>();
        }
        public int Id { get; set; }
        public int StaticDataId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string DefaultVal { get; set; }
        public string Active { get; set; }
        public int DisplayOrder { get; set; }

        public virtual ICollection<StaticDataValueTranslation> StaticDataValueTranslation { get; set; }
        public virtual StaticData StaticData { get; set; }
    }
}
