/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Shared.Integration.Zendelin.Data
{
	internal class ZendelinGrlBase
	{
	}
}
