/*
 * Pairs an asset's string key with its display name.
 */
namespace JALNETRA.DataTransfer.ProjectStepNodeResource
{
    public class DTOProjectStepNodeAsset
    {
        #region Property

        public string AssetId { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
