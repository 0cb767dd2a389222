namespace JALNETRA.DataTransfer.SystemUserScreenFilter
{
    /// <summary>
    /// A named filter that a user saved for one screen, with its value.
    /// </summary>
    public class DTOSystemUserScreenFilterWithValue<T>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int JalnetraScreenId { get; set; }
        public string SystemUserId { get; set; }
        public string TaxId { get; set; }
        public string C3RenderOption { get; set; }
        public T Value { get; set; }
    }
}
