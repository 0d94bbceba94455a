/*
 * Declares an internal class with no members or behavior.
 */
namespace Shared.Integration.Lorriria.Data
{
    class LorririaGrlBase
    {
    }
}
