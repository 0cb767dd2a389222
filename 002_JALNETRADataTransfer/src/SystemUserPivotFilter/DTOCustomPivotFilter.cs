/*
 * Holds a pivot table layout: row, column and value field names, renderer and aggregator names, a
 * slider number, and switches for showing the filter and totals.
 */
namespace JALNETRA.DataTransfer.SystemUserPivotFilter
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
