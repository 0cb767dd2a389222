/*
 * Pairs one area with one system through AreaId and SystemId, adds an AreaOwnsSystem string, and
 * holds a reference to each side.
 */
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class AreaXSystem
    {
        public int AreaId { get; set; }
        public int SystemId { get; set; }

        public string AreaOwnsSystem { get; set; }

        public virtual Area Area { get; set; }
        public virtual SystemEntity SystemEntity { get; set; }
    }
}
