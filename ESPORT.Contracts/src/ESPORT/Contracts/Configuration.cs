/*
 * Data contract for one configuration entry: an integer Id, a Description and its Value as text.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Configuration
	{
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public string Value { get; set; }
	}
}
