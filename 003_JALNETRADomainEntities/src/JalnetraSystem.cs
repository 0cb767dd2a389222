/*
 * Defines one system by Id, Name, Active and DisplayOrder. It holds the screens, features, pivot
 * data sources and system groups that belong to it, and each collection starts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class JalnetraSystem
    {
        public JalnetraSystem()
        {

this.JalnetraScreen = new List<JalnetraScreen>();
            this.Feature = new List<Feature>();
            this.PivotDataSource = new List<PivotDataSource>();
            this.SystemGroup = new List<SystemGroup>();
}
        public int Id { get; set; }
        public string Name { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// DisplayOrder is nullable here, unlike the int DisplayOrder on the status and type
        /// classes, so a system may have no order value.
        /// </summary>
        public Nullable<int> DisplayOrder { get; set; }

        public virtual ICollection<JalnetraScreen> JalnetraScreen { get; set; }
        public virtual ICollection<Feature> Feature { get; set; }
        public virtual ICollection<PivotDataSource> PivotDataSource { get; set; }
        public virtual ICollection<SystemGroup> SystemGroup { get; set; }
    }
}
