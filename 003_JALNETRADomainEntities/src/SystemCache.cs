/*
 * Holds one cached string value under a string key with an expiry time. PropExpiresOn is
 * non-nullable, so an unset entry carries DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class SystemCache
    {
        public string PropKey { get; set; }
        public string PropValue { get; set; }
        public System.DateTime PropExpiresOn { get; set; }
    }
}
