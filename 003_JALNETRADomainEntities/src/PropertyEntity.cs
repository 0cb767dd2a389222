/*
 * Stores one key and value pair as strings, identified by an int Id.
 */
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class PropertyEntity
    {
        public int Id { get; set; }
        public string PropKey { get; set; }
        public string PropValue { get; set; }
    }
}
