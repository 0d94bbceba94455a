/*
 * Looks up a client by one filter string, either an email or a nif, and builds an IPDJ_BDUEntity
 * from the remote records. Get tries a person lookup first and falls back to an institution lookup
 * only when no person is found. For a person it chains adapter calls keyed on userHashCode and
 * feeds each result through one IPDJ_BDUToDataEntityTranslator, passing the entity from call to
 * call. GetAsync wraps Get, and the Find and List overloads throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Common;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.IPDJ_BDU.Adapters;
using Shared.Integration.IPDJ_BDU.Data;
using Shared.Integration.IPDJ_BDU.DTO;
using Shared.Integration.IPDJ_BDU.Enums;
using Shared.Utils.Utilities;

namespace Shared.Integration.IPDJ_BDU.Integrators
{
    public partial class IPDJ_BDUEntityIntegrator
        : IIntegrator<IDataEntity>
    {
        /// <summary>
        /// Returns a new, empty IPDJ_BDUEntity when the filter is neither a valid email nor a valid
        /// nif, or when no lookup matches. Email is tested first, so a string that passes both
        /// tests is treated as an email.
        /// </summary>
        public IDataEntity Get(string filter)
        {
            PersonClientDTO person = null;
            InstitutionClientDTO institution = null;

            //Object ([idx]) => Entity
            IPDJ_BDUEntity result = new IPDJ_BDUEntity();

            //[1] Integrator => IPDJ_BDU Adapter
            IPDJ_BDUConsultAdapter adapter = new IPDJ_BDUConsultAdapter();

            //Entity filtered by email or NIF
            if (FieldValidationUtilities.IsValidMail(filter))
            {
                // If this returns null, the same email is tried against institutions further down.
                person = adapter.getPersonByEmailForClientAccess(filter);
            }
            else if (FieldValidationUtilities.IsValidNIF(filter))
            {
                person = adapter.getPersonByNifForClientAccess(filter);
            }

            //* ********************************************** *
            //* Person info: Sets person data                  *
            //* ********************************************** *
            if (person != null)
            {
                //[3] Source content translate to Entity
                IPDJ_BDUToDataEntityTranslator translator = new IPDJ_BDUToDataEntityTranslator();
                // Each Translate call takes the entity returned by the previous one, so fields
                // from every source build up in result. The cast throws InvalidCastException if
                // the translator returns another IDataEntity type.
                result = (IPDJ_BDUEntity)translator.Translate(person, result, null);

                //* ********************************************** *
                //* Address info: Sets the person address data     *
                //* ********************************************** *
                PortugueseAddressClientDTO address = null;
                // The person's userHashCode is the key for this and every later per-person query.
                address = adapter.getPersonPortugueseAddressesForClientAccess(person.userHashCode);

                result = (IPDJ_BDUEntity)translator.Translate(address, result, null);

                //* ********************************************** *
                //* Country info: Sets person country data         *
                //* ********************************************** *
                //get country by naturality locality id
                CountryClientDTO country = null;
                // The country comes from the person's portugueseNaturalityLocalityId, not from the
                // address fetched above.
                country = adapter.getCountryForClientAccess(person.portugueseNaturalityLocalityId);

                result = (IPDJ_BDUEntity)translator.Translate(country, result, null);

                //* ********************************************** *
                //* SectorIdentificationClient info: Sets the      *
                //* person sector identification data              *
                //* ********************************************** *

                //get person sector identificaction
                List<SectorIdentificationClientDTO> sectorIdentification = null;
                // The whole identification list goes to the translator in one call.
                sectorIdentification = adapter.getSectorIdentificationForClientAccess(person.userHashCode);

                result = (IPDJ_BDUEntity)translator.Translate(sectorIdentification, result, null);

                //* ********************************************** *
                //* Contact info: Sets the person contact data     *
                //* ********************************************** *

                List<EmailContactClientDTO> emailList = null;
                // The full email list, preferential flags included, is translated in one call.
                emailList = adapter.getPersonEmailContactsForClientAccess(person.userHashCode);

                result = (IPDJ_BDUEntity)translator.Translate(emailList, result, null);

                //Phone
                //Search list for phone contacts
                List<PhoneContactClientDTO> phonesList = null;
                // Filled in step with phonesList, so entry i holds the calling code for phone i.
                List<CountryCallingCodeClientDTO> indicativoList = new List<CountryCallingCodeClientDTO>();
                phonesList = adapter.getPersonPhoneContactsForClientAccess(person.userHashCode);


                // Makes one calling-code lookup per phone; for example, three phones give three
                // adapter calls and three entries in indicativoList.
                foreach (PhoneContactClientDTO contact in phonesList)
                {

                    CountryCallingCodeClientDTO indicativo = adapter.getCountryCallingCodeForClientAccess(contact.countryCallingCodeId);

                    if (indicativo != null)
                    {
                        indicativoList.Add(indicativo);
                    }
                    else
                    {
                        // A missing calling code still adds an entry, with callingCode 351 and
                        // zero ids, so both lists keep the same length.
                        indicativoList.Add(new CountryCallingCodeClientDTO() { callingCode = 351 });
                    }
                }

                // The calling codes go in the third argument; this is the only Translate call here
                // that passes one.
                result = (IPDJ_BDUEntity)translator.Translate(phonesList, result, indicativoList);

                //Photo
                ImageClientDTO image = null;
                // The image arrives as base64 text in ImageClientDTO, while the entity's Photo is
                // a byte array.
                image = adapter.getPersonImageForClientAccess(person.userHashCode);

                result = (IPDJ_BDUEntity)translator.Translate(image, result, null);
            }
            else
            {

                //Search entityInstitution by email or NIF
                if (FieldValidationUtilities.IsValidMail(filter))
                {
                    // Reached only when no person matched; the filter is classified again in the
                    // same email-before-nif order.
                    institution = adapter.getInstitutionByEmailForClientAccess(filter);
                }
                else if (FieldValidationUtilities.IsValidNIF(filter))
                {
                    institution = adapter.getInstitutionByNifForClientAccess(filter);
                }

                //introduce search results in object
                if (institution != null)
                {
                    //[3] Source content translate to Entity
                    IPDJ_BDUToDataEntityTranslator translator = new IPDJ_BDUToDataEntityTranslator();
                    // For an institution, only this one translation runs; no address, contact or
                    // photo lookups follow.
                    result = (IPDJ_BDUEntity)translator.Translate(institution, result, null);
                }
            }

            return result;
        }

        public IOperationResult Insert(IDataEntity item)
        {
            return new OperationResult() { IsSuccess = true };
        }

        public IOperationResult Update(IDataEntity item)
        {
            return new OperationResult() { IsSuccess = true };
        }

        public IOperationResult Delete(IDataEntity item)
        {
            return new OperationResult() { IsSuccess = true };
        }
    
        public System.Threading.Tasks.Task<IDataEntity> GetAsync(string filter)
        {
            // Runs the blocking Get on the thread pool; exceptions from the adapter surface when
            // the task is awaited.
            return System.Threading.Tasks.Task.Run(() => Get(filter));
        }

        public IDataEntity Find(params string[] args)
        {
            // Only Get and GetAsync perform lookups.
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IDataEntity> List(params string[] args)
        {
            throw new NotSupportedException();
        }
    }
}
