/*
 * Carries a user's chosen instance as a single string.
 */
namespace JALNETRA.DataTransfer.UserPreference
{
    public class DTOUserInstance
    {
        public string Instance { get; set; }
    }
}
