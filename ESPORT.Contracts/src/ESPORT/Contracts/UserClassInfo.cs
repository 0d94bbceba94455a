/*
 * Data contract for a user's class package: an optional InsId, a package title and a free-use
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class UserClassInfo
	{
		[DataMember]
		public Guid? InsId { get; set; }

		[DataMember]
		public string PackageTitle { get; set; }

		[DataMember]
		public decimal FreeUseValue { get; set; }
	}
}
