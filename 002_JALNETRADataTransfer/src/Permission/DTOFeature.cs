/*
 * Describes one feature belonging to a system by JalnetraSystemId, with a string Id and string
 * ParentId, display text, icon and style fields, and string flags such as Active and IsTextButton.
 */
namespace JALNETRA.DataTransfer.Permission
{
    public class DTOFeature
    {
        public string Id { get; set; }
        public int JalnetraSystemId { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public string Purpose { get; set; }
        public string Location { get; set; }
        public string Class { get; set; }
        /// <summary>
        /// Unlike DTOJalnetraSystem, DisplayOrder here is not nullable and defaults to zero.
        /// </summary>
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string AccessKey { get; set; }
        public string SpanClass { get; set; }
        public string IsTextButton { get; set; }
        /// <summary>
        /// Holds a type name as text rather than a DTOFeatureType key.
        /// </summary>
        public string FeatureTypeName { get; set; }
    }
}
