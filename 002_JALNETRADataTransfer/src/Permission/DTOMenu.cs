namespace JALNETRA.DataTransfer.Permission
{
    /// <summary>
    /// Menu entry built from a feature; Id and ParentId are strings, linking entries into a tree.
    /// </summary>
    public class DTOMenu
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public int JalnetraSystemId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Purpose { get; set; }
        public string Location { get; set; }
        public string Class { get; set; }
        public string Icon { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string OpenInNewWindow { get; set; }
    }
}
