/*
 * Declares an empty PreferencesCore class with no members.
 */
namespace ESPORT.wscore
{
    public class PreferencesCore
    {
    }
}
