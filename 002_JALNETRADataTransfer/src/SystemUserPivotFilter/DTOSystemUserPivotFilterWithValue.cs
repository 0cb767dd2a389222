namespace JALNETRA.DataTransfer.SystemUserPivotFilter
{
    /// <summary>
    /// A named filter that a user saved for one pivot data source, with its value.
    /// </summary>
    public class DTOSystemUserPivotFilterWithValue<T>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int PivotDataSourceId { get; set; }
        public string SystemUserId { get; set; }
        public string TaxId { get; set; }
        public string C3RenderOption { get; set; }
        public T Value { get; set; }
    }
}
