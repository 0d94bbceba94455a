using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	/// <summary>
	/// Data contract for an amount of money (a fee's price).
	/// </summary>
	[DataContract]
	public class Money
	{
		public Money(decimal? amount)
		{
			Amount = amount;
		}

		[DataMember]
		public decimal? Amount { get; set; }
	}
}
