namespace JALNETRA.DataTransfer.BudgetItem
{
    /// <summary>
    /// Values of the Active flag, used by name: N marks a disabled record.
    /// </summary>
    public enum FlagDelete
    {
        N
    }
}
