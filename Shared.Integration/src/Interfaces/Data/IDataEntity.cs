/*
 * Contract for a person or organisation record, with EntityClass telling which, plus contact,
 * address, identity document, birth date, gender, marital status, bank and membership data.
 * Emails, phones and addresses come as first and second slots rather than lists. BirthDay and
 * Segment are nullable, so an absent value is distinct from a default. Sex, MaritalStatus and
 * IdentityDocType are not nullable; unset, each is 0, which means Undefined, Undefined and NIF
 * respectively.
 */
using Shared.Integration.Enums;
using System;

namespace Shared.Integration.Interfaces.Data
{
    public interface IDataEntity
    {
        string ID  { get; set; }
        EntityClass EntityType { get; set; }
        string Country { get; set; }
        string VatNo { get; set; }
        string FullName { get; set; }
        string ShortName { get; set; }
        string EmailFirst { get; set; }
        string EmailSecond { get; set; }
        string PhoneFirst { get; set; }
        string PhoneSecond { get; set; }
        string AddressFirst { get; set; }
        string AddressSecond { get; set; }
        string PostalCode { get; set; }
        string Locality { get; set; }
        string District { get; set; }
        string StreetType { get; set; }
        DateTime? BirthDay { get; set; }
        GenderType Sex { get; set; }
        MaritalStatusType MaritalStatus { get; set; }
        IdentityDocumentType IdentityDocType { get; set; }
        string IdentityDocNumber { get; set; }
        string ExternalID { get; set; }
        string MemberID { get; set; }
        string CardNumber { get; set; }
        string IBAN { get; set; }
        int? Segment { get; set; }
        byte[] Photo { get; set; }
    }
}
