/*
 * Carries a user's chosen language as a single string.
 */
namespace JALNETRA.DataTransfer.UserPreference
{
    public class DTOUserLanguage
    {
        public string Language { get; set; }
    }
}
