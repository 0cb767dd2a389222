namespace JALNETRA.DataTransfer.Questionaire
{
    /// <summary>
    /// A questionnaire, with the table its answers belong to.
    /// </summary>
    public class DTOQuestionaire
    {
        public int Id { get; set; }
        public int JalnetraTableId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
    }
}
