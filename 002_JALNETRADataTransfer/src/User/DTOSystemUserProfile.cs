namespace JALNETRA.DataTransfer.User
{
    /// <summary>
    /// A system profile, marked with whether a given user holds it.
    /// </summary>
    public class DTOSystemUserProfile
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public bool IsProfileForSystemUser { get; set; }
    }
}
