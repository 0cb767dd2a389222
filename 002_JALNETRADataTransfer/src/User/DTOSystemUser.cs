/*
 * Holds one system user with a string Id and an OldId, the tax id and company, and the area and
 * its name. It also has first and last names, a password and its expiry date, and contact fields.
 * Head-of-area and active flags are kept as strings, alongside the assigned profile ids, resource
 * type, acronym, avatar and hourly cost.
 */
using System;
using System.Collections.Generic;
using System.Web;
using JALNETRA.DataTransfer.SystemProfile;

namespace JALNETRA.DataTransfer.User
{
    public class DTOSystemUser
    {
        public string Id { get; set; }
        public string OldId { get; set; }
        public string TaxId { get; set; }
        public string CompanyName { get; set; }
        public int AreaId { get; set; }
        public string AreaName { get; set; }
        public string Name { get; set; }   //First Name
        public string LastName { get; set; } //Last Name
        public string Pwd { get; set; }
        /// <summary>
        /// PwdExpiresOn is a non-nullable DateTime, so when it is left unset its value is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime PwdExpiresOn { get; set; }
        public string Email { get; set; }
        public string Extension { get; set; }  //Ramal
        public string JobTitle { get; set; }  //Cargo
        public string IsHeadOfArea { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string Active { get; set; }
        /// <summary>
        /// SystemProfiles holds only profile ids and defaults to null.
        /// </summary>
        public IEnumerable<int> SystemProfiles { get; set; }
        public int ResourceTypeId { get; set; }
        public string Acronym { get; set; }
        public string Avatar { get; set; }
        public decimal CostPerHour { get; set; }
    }
}
