/*
 * Declares the mandate status and type enums. Some aliases share values with the codes, for
 * example Active and Valid both equal ACTV (1).
 */
namespace Shared.Pagamentos.Interfaces
{
	public enum MandateStatus
	{
		UNKNOWN = 0,
		ACTV = 1,
		SSPN = 2,
		EXPR = 3,
		CNCL = 4,
		CRTN = 5,
		RCTV = 6,
		Active = ACTV,
		Valid = ACTV,
		Expired = EXPR,
		Deactivated = CNCL
	}
	/// <summary>
	/// Backed by short, so a cast from int must fit in 16 bits.
	/// </summary>
	public enum MandateType : short
	{
		SUBSCRIPTION = 0,
		ONECLICK = 1,
		MaximumPayments = SUBSCRIPTION,
		Permanent = SUBSCRIPTION
	}
}
