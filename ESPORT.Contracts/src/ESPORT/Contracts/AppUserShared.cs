/*
 * Data contract for a user's account record: identity keys, e-mail and phone with their
 * confirmation flags, password hash, security stamp, lockout state and two-factor flag. All
 * properties are serialized members, and the class has no behaviour.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class AppUserShared
	{
		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public int AccessFailedCount { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public bool EmailConfirmed { get; set; }

		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public Guid? IndId { get; set; }

		[DataMember]
		public Guid? EntId { get; set; }

		[DataMember]
		public string PasswordHash { get; set; }

		[DataMember]
		public string SecurityStamp { get; set; }

		[DataMember]
		public bool Status { get; set; }

		/// <summary>
		/// Nullable, so the lockout end can be absent.
		/// </summary>
		[DataMember]
		public DateTime? LockoutEndDateUtc { get; set; }

		[DataMember]
		public bool LockoutEnabled { get; set; }

		[DataMember]
		public string PhoneNumber { get; set; }

		[DataMember]
		public bool PhoneNumberConfirmed { get; set; }

		[DataMember]
		public bool TwoFactorEnabled { get; set; }
	}
}
