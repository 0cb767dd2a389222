using System;

namespace JALNETRA.Domain.Entities
{
    /// <summary>
    /// Read-only row of a resource absence with the resource's name, contact and area joined in.
    /// </summary>
    public class VwResourceAbsenceView
    {
        public int Id { get; set; }
        public string ResourceId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string Note { get; set; }
        public string ResoureFullName { get; set; }
        public string Email { get; set; }
        public string Extension { get; set; }
        public string JobTitle { get; set; }
        public int AreaId { get; set; }
        public string AreaName { get; set; }
    }
}
