/*
 * Writes into the given IPDJ_BDU entity only the fields owned by the type of the source reply, and
 * returns that same target. A caller builds one entity by passing each registry reply in turn with
 * the same target. A source of an unmatched type leaves the target untouched. Person and
 * institution replies both set ID, EntityType and FullName, so whichever is passed last wins. The
 * extra argument matters only for phone lists, where it supplies the calling codes. Registry enums
 * go through explicit comparisons or switches, so any value not listed maps to Undefined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Integration.Enums;
using Shared.Integration.IPDJ_BDU.Data;
using Shared.Integration.IPDJ_BDU.DTO;
using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.Lorriria.Translators
{
    /// <summary>
    /// Fills an IPDJ_BDU entity from one registry reply at a time (person, address, country,
    /// identifications, e-mails, phones with their calling codes, photo, institution) and returns
    /// it. Enum values are mapped by meaning, never by number.
    /// </summary>
    public class IPDJ_BDUToDataEntityTranslator
    {
        /// <summary>
        /// The source's runtime type picks the case. List cases match only the exact List&lt;T&gt;
        /// types shown.
        /// </summary>
        public object Translate(object source, IPDJ_BDUEntity target, object extra)
        {
            switch (source)
            {
                case PersonClientDTO person:
                    target.ID = person.userHashCode;
                    target.EntityType = EntityClass.Individuo;
                    // Blank names are skipped, so "Ana" with a null last name gives "Ana" with no
                    // trailing space.
                    target.FullName = string.Join(" ", new[] { person.firstName, person.lastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
                    target.ShortName = person.firstName;
                    // A date that DateTime.TryParse cannot read under the current culture leaves
                    // BirthDay null.
                    target.BirthDay = DateTime.TryParse(person.dateOfBirth, out DateTime birthDay) ? birthDay : (DateTime?)null;
                    // Any value other than MALE or FEMALE becomes GenderType.Undefined.
                    target.Sex = person.sex == IPDJ_BDUSex.MALE ? GenderType.Male : person.sex == IPDJ_BDUSex.FEMALE ? GenderType.Femail : GenderType.Undefined;
                    target.MaritalStatus = MaritalStatus(person.civilStatus);
                    break;

                case PortugueseAddressClientDTO address:
                    // The postal code's artery designation is preferred, and site is used only
                    // when there is no postal code or the designation is null.
                    target.AddressFirst = address.postalCode?.arteryDesignation ?? address.site;
                    // Blank parts are dropped: door "12", floor "" and side "Esq" give "12 Esq".
                    // With all three blank the result is "".
                    target.AddressSecond = string.Join(" ", new[] { address.door, address.floor, address.side }.Where(n => !string.IsNullOrWhiteSpace(n)));
                    // Code 1000 with extension 001 gives "1000-001". A null extension still yields
                    // "1000-".
                    target.PostalCode = address.postalCode != null ? address.postalCode.codeNumber + "-" + address.postalCode.codeExtension : null;
                    target.Locality = address.postalLocality ?? address.locality;
                    break;

                case CountryClientDTO country:
                    target.Country = country.alpha2Code;
                    break;

                case List<SectorIdentificationClientDTO> identifications:
                    // Without a NIF entry the VatNo already on the target is kept.
                    target.VatNo = identifications.FirstOrDefault(i => i.citizenIdentificationNumber == IPDJ_BDUCitizenIdentificationNumber.NIF)?.identificationNumber ?? target.VatNo;
                    // An NCC entry is preferred over an NIC one. The one chosen also sets the
                    // document type, CC for NCC and BI for NIC.
                    var document = identifications.FirstOrDefault(i => i.citizenIdentificationNumber == IPDJ_BDUCitizenIdentificationNumber.NCC)
                                   ?? identifications.FirstOrDefault(i => i.citizenIdentificationNumber == IPDJ_BDUCitizenIdentificationNumber.NIC);
                    // With neither entry, the document type and number are left unchanged.
                    if (document != null)
                    {
                        target.IdentityDocType = document.citizenIdentificationNumber == IPDJ_BDUCitizenIdentificationNumber.NCC ? IdentityDocumentType.CC : IdentityDocumentType.BI;
                        target.IdentityDocNumber = document.identificationNumber;
                    }
                    break;

                case List<EmailContactClientDTO> emails:
                    // Entries with the higher preferentialEmail value come first. LINQ ordering is
                    // stable, so ties keep their list order.
                    var orderedEmails = emails.OrderByDescending(e => e.preferentialEmail).Select(e => e.email).ToList();
                    target.EmailFirst = orderedEmails.ElementAtOrDefault(0);
                    target.EmailSecond = orderedEmails.ElementAtOrDefault(1);
                    break;

                case List<PhoneContactClientDTO> phones:
                    // extra holds one calling code per phone, in the same order.
                    var codes = extra as List<CountryCallingCodeClientDTO> ?? new List<CountryCallingCodeClientDTO>();
                    // Codes are paired by index before sorting, so reordering cannot mismatch
                    // them. A missing code uses 351: "912345678" with no code gives
                    // "+351912345678".
                    var numbers = phones.Select((p, i) => new { p.preferentialPhone, Number = "+" + (codes.ElementAtOrDefault(i)?.callingCode ?? 351) + p.phoneNumber })
                                        .OrderByDescending(p => p.preferentialPhone).Select(p => p.Number).ToList();
                    target.PhoneFirst = numbers.ElementAtOrDefault(0);
                    target.PhoneSecond = numbers.ElementAtOrDefault(1);
                    break;

                case ImageClientDTO image:
                    // Text that is not valid Base64 makes Convert.FromBase64String throw.
                    target.Photo = string.IsNullOrWhiteSpace(image.imageAsBase64) ? null : Convert.FromBase64String(image.imageAsBase64);
                    break;

                case InstitutionClientDTO institution:
                    // The numeric institution id becomes the entity ID as text.
                    target.ID = institution.id.ToString();
                    target.EntityType = EntityClass.Entidade;
                    target.FullName = institution.designation;
                    target.VatNo = institution.corporateTaxpayerNumber;
                    break;
            }

            return target;
        }

        /// <summary>
        /// Statuses not listed, including any the registry adds later, map to Undefined.
        /// </summary>
        private static MaritalStatusType MaritalStatus(IPDJ_BDUCivilStatus status)
        {
            switch (status)
            {
                case IPDJ_BDUCivilStatus.SINGLE: return MaritalStatusType.Single;
                case IPDJ_BDUCivilStatus.MARRIED: return MaritalStatusType.Married;
                case IPDJ_BDUCivilStatus.DIVORCED: return MaritalStatusType.Divorced;
                case IPDJ_BDUCivilStatus.JUDICIALLY_SEPARATED: return MaritalStatusType.Separated;
                case IPDJ_BDUCivilStatus.WIDOWER: return MaritalStatusType.Widowed;
                default: return MaritalStatusType.Undefined;
            }
        }
    }
}
