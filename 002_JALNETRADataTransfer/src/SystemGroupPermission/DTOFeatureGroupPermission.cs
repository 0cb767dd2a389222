/*
 * Extends a feature with a flag that tells whether it applies to a system group.
 */
using JALNETRA.DataTransfer.Permission;

namespace JALNETRA.DataTransfer.SystemGroupPermission
{
    public class DTOFeatureGroupPermission : DTOFeature
    {
        public bool IsFeatureForSystemGroup { get; set; }
    }
}
