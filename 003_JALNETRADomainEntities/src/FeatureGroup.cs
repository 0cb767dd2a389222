/*
 * Named grouping of Feature rows; the Feature collection starts empty, so features can be added to
 * a new group at once.
 */
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class FeatureGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<Feature> Feature { get; set; }

        public FeatureGroup()
        {
            this.Feature = new List<Feature>();
        }
    }
}
