/*
 * Data contract for company details: identification, contact data, VAT number and country,
 * address, postal code, software certificate number, website, region, logo and mail signature.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Company
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string PhoneNumber { get; set; }

		[DataMember]
		public string VatNo { get; set; }

		[DataMember]
		public string VatCountry { get; set; }

		[DataMember]
		public string AddressDetail { get; set; }

		[DataMember]
		public string PostalCode { get; set; }

		[DataMember]
		public string SoftwareCertificateNumber { get; set; }

		[DataMember]
		public string Website { get; set; }

		[DataMember]
		public string Region { get; set; }

		/// <summary>
		/// Logo is a string here, unlike the byte array Logo on Center.
		/// </summary>
		[DataMember]
		public string Logo { get; set; }

		[DataMember]
		public string MailSignature { get; set; }
	}
}
