/*
 * Declares an empty public class with no members, state or behavior.
 */
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Managers;
using Shared.Utils.Utilities;
using Shared.Integration.Zendelin.Data;

namespace Shared.Integration.Zendelin.Areas
{
	public class ZendelinGrlBaseArea
	{
	}
}
