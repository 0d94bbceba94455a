/*
 * Declares an amount qualifier enum whose only member, DEFAULT, has the value zero.
 */
namespace Shared.Pagamentos.Interfaces
{
	public enum AmountQualifier
	{
		DEFAULT = 0
	}
}
