namespace JALNETRA.Common
{
    public static class Const
    {
        /// <summary>
        /// Render option of a filter whose values are picked from a multi-select list.
        /// </summary>
        public const string MULTISELECT_VALUE = "multiselect";
    }
}
