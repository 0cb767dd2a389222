/*
 * Grants one feature to one system group. The pair FeatureId and SystemGroupId has no separate Id,
 * and a new grant starts active with "Y".
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Permission
    {
        public Permission()
        {
            this.Active = "Y";
        }
        /// <summary>
        /// FeatureId is a string, matching the string Id of Feature.
        /// </summary>
        public string FeatureId { get; set; }
        public int SystemGroupId { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual Feature Feature { get; set; }
        public virtual SystemGroup SystemGroup { get; set; }
    }
}
