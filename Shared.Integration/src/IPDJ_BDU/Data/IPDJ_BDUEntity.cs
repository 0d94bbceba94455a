using System;
using System.ComponentModel.DataAnnotations;
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.IPDJ_BDU.Data
{
  /// <summary>
  /// Clients data entity
  /// </summary>
  public sealed class IPDJ_BDUEntity
    : IDataEntity
  {
    /// <summary>
    /// ID and EntityType are the only Required fields. The integrator never sets ID itself, so ID
    /// is empty unless the translator fills it.
    /// </summary>
    [Required]
    public string ID { get; set; }
    /// <summary>
    /// The entity class: (P) - Private - or (E) - Business
    /// </summary>
    [Required]
    public EntityClass EntityType { get; set; }
    /// <summary>
    /// The client country
    /// </summary>
    public string Country { get; set; }
    /// <summary>
    /// The client vat number  
    /// </summary>
    public string VatNo { get; set; }
    /// <summary>
    /// The client name
    /// </summary>
    public string FullName { get; set; }
    /// <summary>
    /// The client short name
    /// </summary>
    public string ShortName { get; set; }
    /// <summary>
    /// The client primary email
    /// </summary>
    public string EmailFirst { get; set; }
    /// <summary>
    /// The client secondary email
    /// </summary>
    public string EmailSecond { get; set; }
    /// <summary>
    /// The client primary phone
    /// </summary>
    public string PhoneFirst { get; set; }
    /// <summary>
    /// The client secondary phone
    /// </summary>
    public string PhoneSecond { get; set; }
    /// <summary>
    /// The client first address
    /// </summary>
    public string AddressFirst { get; set; }
    /// <summary>
    /// The client second address
    /// </summary>
    public string AddressSecond { get; set; }
    /// <summary>
    /// The client postal code
    /// </summary>
    public string PostalCode { get; set; }
    /// <summary>
    /// The client locality
    /// </summary>
    public string Locality { get; set; }
    /// <summary>
    /// The client district or province
    /// </summary>
    public string District { get; set; }
    /// <summary>
    /// The client street type
    /// </summary>
    public string StreetType { get; set; }
    /// <summary>
    /// The client birthday
    /// </summary>
    public DateTime? BirthDay { get; set; }
    /// <summary>
    /// The client sex or genre
    /// </summary>
    public GenderType Sex { get; set; }
    /// <summary>
    /// The client marital status
    /// </summary>
    public MaritalStatusType MaritalStatus { get; set; }
    /// <summary>
    /// The client identity document type
    /// </summary>
    public IdentityDocumentType IdentityDocType { get; set; }
    /// <summary>
    /// The client identity document number
    /// </summary>
    public string IdentityDocNumber { get; set; }
    /// <summary>
    /// The client external ID
    /// </summary>
    public string ExternalID { get; set; }
    /// <summary>
    /// The client member ID
    /// </summary>
    public string MemberID { get; set; }
    /// <summary>
    /// The client card number ID
    /// </summary>
    public string CardNumber { get; set; }
    /// <summary>
    /// The client main iban
    /// </summary>
    public string IBAN { get; set; }
    /// <summary>
    /// The client photo
    /// </summary>
    public Byte[] Photo { get; set; }
    /// <summary>
    /// The client segment ID
    /// </summary>
    public int? Segment { get; set; }
  }
}
