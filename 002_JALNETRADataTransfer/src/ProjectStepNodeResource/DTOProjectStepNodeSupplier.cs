/*
 * Pairs a supplier's tax id, its key here, with its name.
 */
namespace JALNETRA.DataTransfer.ProjectStepNodeResource
{
    public class DTOProjectStepNodeSupplier
    {
        #region Property

        public string SupplierTaxId { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
