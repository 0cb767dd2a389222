/*
 * Describes one feature of a system: its string Id, its parent, its type and group, display
 * settings and the translations and permissions attached to it. The constructor marks it active,
 * sets it to open in a new window and not to be a text button, and gives it a default span class.
 * It also starts both collections as empty lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class Feature
    {
        public Feature()
        {
            // Flags here are "Y"/"N" strings, not bools, so checks must compare against those
            // exact letters.
            this.Active = "Y";
            this.OpenInNewWindow = "Y";
            this.SpanClass = "glyphicon glyphicon-question-sign";
            this.IsTextButton = "N";

            this.FeatureTranslation = new List<FeatureTranslation>();
            this.Permission = new List<Permission>();
        }
        /// <summary>
        /// Id is a string, and ParentId is a string of the same kind. A null ParentId is possible
        /// because strings carry no required value here.
        /// </summary>
        public string Id { get; set; }
        public int JalnetraSystemId { get; set; }
        public int FeatureTypeId { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public string Purpose { get; set; }
        public string Location { get; set; }
        public string Class { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// FeatureGroupId is the only nullable int here, so a feature can exist without a group,
        /// while JalnetraSystemId and FeatureTypeId always hold a number.
        /// </summary>
        public Nullable<int> FeatureGroupId { get; set; }
        public string AccessKey { get; set; }
        public string OpenInNewWindow { get; set; }
        public string SpanClass { get; set; }
        public string IsTextButton { get; set; }

        public virtual ICollection<FeatureTranslation> FeatureTranslation { get; set; }
        public virtual ICollection<Permission> Permission { get; set; }
        public virtual JalnetraSystem JalnetraSystem { get; set; }
        public virtual FeatureGroup FeatureGroup { get; set; }
        public virtual FeatureType FeatureType { get; set; }
    }
}
