/*
 * Holds the same pivot layout fields as the DTOCustomPivotFilter in the pivot filter namespace,
 * but it is a separate type, so the two are not interchangeable.
 */
namespace JALNETRA.DataTransfer.SystemUserScreenFilter
{
    public class DTOCustomPivotFilter
    {
        public string[] rows { get; set; }
        public string[] cols { get; set; }
        public string rendererName { get; set; }
        public string aggregatorName { get; set; }
        public string[] vals { get; set; }
        public int slider { get; set; }
        public bool showFilter { get; set; }
        public bool showTotals { get; set; }
    }
}
