using System;

namespace JALNETRA.DataTransfer.ContractStatus
{
    /// <summary>
    /// Contract status lookup with weight, display order and separate row and chart colours.
    /// </summary>
    public class DTOContractStatus
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
    }
}
