/*
 * Holds one pivot data source of a system: a title, a purpose and a Url, with creation and
 * disabling audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.SystemUserPivotFilter
{
    public class DTOPivotDataSource
    {
        public int Id { get; set; }
        public int JalnetraSystemId { get; set; }
        public string Title { get; set; }
        public string Purpose { get; set; }
        public string Url { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }        
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
