/*
 * Data contract for an application user passed between layers. It carries identity keys, personal
 * and contact details, credentials, a FullAddress, a UserState and a list of error texts. Every
 * property has [DataMember], so all of them are serialized, each under its own property name. The
 * class holds no logic; callers set and read the properties directly.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace ESPORT.Contracts
{
	[DataContract]
	public class AppUser
	{
		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public Guid? IndId { get; set; }

		[DataMember]
		public int? SegId { get; set; }

		[DataMember]
		public DateTime? DateOfBirth { get; set; }

		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string EmailInfo { get; set; }

		[DataMember]
		public string FullName { get; set; }

		[DataMember]
		public string Gender { get; set; }

		[DataMember]
		public string Country { get; set; }

        [DataMember]
        public string VAT { get; set; }

        [DataMember]
        public string IBAN { get; set; }

        [DataMember]
		public bool ToSendCode { get; set; }

		[DataMember]
		public string Phone { get; set; }

		[DataMember]
		public string PhoneInfo { get; set; }

		[DataMember]
		public string Password { get; set; }

		[DataMember]
		public bool EmailConfirmed { get; set; }

		[DataMember]
		public string PasswordHash { get; set; }

		[DataMember]
		public bool Result { get; set; }

		[DataMember]
		public FullAddress Address { get; set; }

		[DataMember]
		public bool FindAddress { get; set; }

		/// <summary>
		/// The serialized name comes from the property name as spelled, so renaming the property
		/// breaks callers that expect the current name.
		/// </summary>
		[DataMember]
		public string CartMergeRestuls { get; set; }

		[DataMember]
		public UserState State { get; set; }

		[DataMember]
		public DateTime? LastPasswordChangedDate { get; set; }

		[DataMember]
		public bool IsCompanion { get; set; }

		[DataMember]
		public IEnumerable<string> Errors { get; set; }
	}
}
