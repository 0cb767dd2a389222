/*
 * Defines a feature type by Id, Name and Description, and starts its Feature collection as an
 * empty list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class FeatureType
    {
        public FeatureType()
        {

this.Feature = new List<Feature>();
}
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public virtual ICollection<Feature> Feature { get; set; }
    }
}
