/*
 * Holds one person or entity record as plain settable properties for IDataEntity. There is no
 * logic, so each value is stored exactly as given, and unset members keep their type defaults.
 */
using System;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.Enums;

namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Generic entity service.
	/// </summary>
	public class ZendelinEntity : IDataEntity
	{
		#region Interface
		public string AddressFirst { get; set; }

		public string AddressSecond { get; set; }

		/// <summary>
		/// Null means no birth date, while the enum members such as Sex default to their zero value
		/// instead.
		/// </summary>
		public DateTime? BirthDay { get; set; }

		public string CardNumber { get; set; }

		public string Country { get; set; }

		public string District { get; set; }

		public string EmailFirst { get; set; }

		public string EmailSecond { get; set; }

		public EntityClass EntityType { get; set; }

		public string ExternalID { get; set; }

		public string FullName { get; set; }

		public string IBAN { get; set; }

		public string ID { get; set; }

		public string IdentityDocNumber { get; set; }

		/// <summary>
		/// Mappers.EsportToZendelinDocTypes has keys of this enum type for four of its values, each
		/// mapped to a numeric code.
		/// </summary>
		public IdentityDocumentType IdentityDocType { get; set; }

		public string Locality { get; set; }

		public MaritalStatusType MaritalStatus { get; set; }

		public string MemberID { get; set; }

		public string PhoneFirst { get; set; }

		public string PhoneSecond { get; set; }

		public byte[] Photo { get; set; }

		public string PostalCode { get; set; }

		public GenderType Sex { get; set; }

		public string ShortName { get; set; }

		public string StreetType { get; set; }

		public string VatNo { get; set; }
		/// <summary>
		/// Nullable, so an unset segment is told apart from segment 0.
		/// </summary>
		public int? Segment { get; set; }

		#endregion

	}
}
