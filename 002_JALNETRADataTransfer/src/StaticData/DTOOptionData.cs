/*
 * Pairs a display Text with a Value for one selectable option.
 */
namespace JALNETRA.DataTransfer.StaticData
{
    public class DTOOptionData
    {
        public string Text { get; set; }
        public string Value { get; set; }        
    }
}
