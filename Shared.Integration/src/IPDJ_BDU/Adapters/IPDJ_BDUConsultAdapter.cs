/*
 * Fetches person, institution, address, document, contact, image, consent and country data from a
 * REST service for client access. Each public method issues one authenticated GET through
 * serviceGet and maps the JSON reply onto a DTO. serviceGet first calls refreshToken, which renews
 * the bearer token when its stored expiry is less than a minute away. The token, refresh token,
 * expiry, token URL and client credentials all live in the shared static DataIntegrationConfig,
 * and refreshToken writes back to it. A failed or empty reply gives a fresh empty DTO, an empty
 * list or an empty string rather than a deserialized value.
 */
using RestSharp;
using static Shared.Integration.Common.Configuration;
using Shared.Integration.IPDJ_BDU.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Integration.IPDJ_BDU.Adapters
{
    public class IPDJ_BDUConsultAdapter
    {
        /// <summary>
        /// Path prefix placed between the configured endpoint and each resource path, e.g.
        /// getCountryForClientAccess(5) requests EndPointUri + "/api/client-access/v1/country/5".
        /// </summary>
        private const string API_VER = "/api/client-access/v1/";

        /// <summary>
        /// Looks up a person by tax number. The service replies with a JSON array, so the list is
        /// deserialized and its first entry returned; an empty array yields null, not the empty DTO
        /// that a failed or empty response gives.
        /// </summary>
        public PersonClientDTO getPersonByNifForClientAccess(string vat)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            // vat is appended to the path as given, with no encoding.
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person-by-nif/" + vat);
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<PersonClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new PersonClientDTO();
            }
        }

        /// <summary>
        /// Same flow as the tax-number lookup but keyed by e-mail, and the address is likewise
        /// placed into the path unchanged.
        /// </summary>
        public PersonClientDTO getPersonByEmailForClientAccess(string eMail)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person-by-email/" + eMail);
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<PersonClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new PersonClientDTO();
            }
        }

        /// <summary>
        /// Fetches a person by the hashcode that the person-scoped methods below also take; the
        /// reply is an array, and its first entry or null is returned.
        /// </summary>
        public PersonClientDTO getPersonForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode);
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<PersonClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new PersonClientDTO();
            }
        }

        /// <summary>
        /// Only the first Portuguese address in the array is returned, so any further addresses in
        /// the reply are dropped.
        /// </summary>
        public PortugueseAddressClientDTO getPersonPortugueseAddressesForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/portuguese-address");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<PortugueseAddressClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new PortugueseAddressClientDTO();
            }
        }

        /// <summary>
        /// Returns the whole deserialized document list; a failed or empty response gives an empty
        /// list, so that path needs no null check.
        /// </summary>
        public List<DocumentClientDTO> getPersonDocumentsForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/document");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<DocumentClientDTO>>(objectResponse);
            }
            else
            {
                return new List<DocumentClientDTO>();
            }
        }

        /// <summary>
        /// Same list handling as the documents call, for the person's sector identifications.
        /// </summary>
        public List<SectorIdentificationClientDTO> getSectorIdentificationForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/sector-identification");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<SectorIdentificationClientDTO>>(objectResponse);
            }
            else
            {
                return new List<SectorIdentificationClientDTO>();
            }
        }

        /// <summary>
        /// Unlike the person lookups, the country and calling-code endpoints are read as a single
        /// JSON object, not an array; the int id goes into the path through ToString.
        /// </summary>
        public CountryClientDTO getCountryForClientAccess(int id)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "country/" + id.ToString());
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<CountryClientDTO>(objectResponse);
            }
            else
            {
                return new CountryClientDTO();
            }
        }

        /// <summary>
        /// Same single-object handling as the country lookup.
        /// </summary>
        public CountryCallingCodeClientDTO getCountryCallingCodeForClientAccess(int id)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "country-calling-code/" + id.ToString());
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<CountryCallingCodeClientDTO>(objectResponse);
            }
            else
            {
                return new CountryCallingCodeClientDTO();
            }
        }

        /// <summary>
        /// Returns every phone contact in the reply, or an empty list on failure or an empty body.
        /// </summary>
        public List<PhoneContactClientDTO> getPersonPhoneContactsForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/phone-contact");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<PhoneContactClientDTO>>(objectResponse);
            }
            else
            {
                return new List<PhoneContactClientDTO>();
            }
        }

        /// <summary>
        /// The image endpoint is read as one object, not an array.
        /// </summary>
        public ImageClientDTO getPersonImageForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/image");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<ImageClientDTO>(objectResponse);
            }
            else
            {
                return new ImageClientDTO();
            }
        }

        /// <summary>
        /// Returns every e-mail contact in the reply, or an empty list on failure or an empty body.
        /// </summary>
        public List<EmailContactClientDTO> getPersonEmailContactsForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/email-contact");

            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<EmailContactClientDTO>>(objectResponse);
            }
            else
            {
                return new List<EmailContactClientDTO>();
            }
        }

        /// <summary>
        /// Consents are deserialized straight to a string rather than a DTO; failure or an empty
        /// body gives an empty string.
        /// </summary>
        public string getConsentsForClientAccess(string hashcode)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "person/" + hashcode + "/consented-clients");
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<string>(objectResponse);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Institution lookup by tax number, following the person lookup pattern: array reply,
        /// first entry or null, and an empty DTO on failure.
        /// </summary>
        public InstitutionClientDTO getInstitutionByNifForClientAccess(string vat)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "institution-by-nif/" + vat);
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<InstitutionClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new InstitutionClientDTO();
            }
        }

        /// <summary>
        /// Same as the tax-number institution lookup, keyed by e-mail placed into the path
        /// unchanged.
        /// </summary>
        public InstitutionClientDTO getInstitutionByEmailForClientAccess(string eMail)
        {
            var deserial = new RestSharp.Serialization.Json.JsonSerializer();
            RestSharp.IRestResponse objectResponse = serviceGet(API_VER + "institution-by-email/" + eMail);
            if (objectResponse.IsSuccessful && objectResponse.Content.Length > 0)
            {
                return deserial.Deserialize<List<InstitutionClientDTO>>(objectResponse).FirstOrDefault();
            }
            else
            {
                return new InstitutionClientDTO();
            }
        }

        /// <summary>
        /// Builds a new RestClient for each call from the configured endpoint plus param and sends
        /// a GET with a JSON content-type and the bearer token. The response is returned as is, and
        /// each caller checks the status itself.
        /// </summary>
        private RestSharp.IRestResponse serviceGet(string param)
        {
            // Runs before the header is built so the Authorization header reads the token after
            // any renewal; reversing the order could send a token that is about to expire.
            refreshToken();
            // If EndPointUri is null, the null-conditional gives null, which concatenates as
            // empty, so the address is just param.
            var client = new RestClient(DataIntegrationConfig.EndPointUri?.ToString() + param);
            var request_resp = new RestRequest(RestSharp.Method.GET);
            request_resp.AddHeader("content-type", "application/json");
            request_resp.AddHeader("authorization", "Bearer " + DataIntegrationConfig.Token);
            return client.Execute(request_resp);
        }

        private void refreshToken()
        {
            // Additions is used as an indexed store: 0 holds the refresh token, 1 the expiry text,
            // 2 the token endpoint URL, 3 the client id and 4 the client secret. A refresh happens
            // when the expiry is earlier than one minute from now.
            if (Convert.ToDateTime(DataIntegrationConfig.Additions[1]) < DateTime.Now.AddMinutes(1))
            {
                // Form fields of the OAuth 2.0 refresh-token grant.
                var values = new Dictionary<string, string>
                    {
                         { "grant_type", "refresh_token" },
                         { "refresh_token", DataIntegrationConfig.Additions[0] },
                         { "client_id", DataIntegrationConfig.Additions[3] },
                         { "client_secret", DataIntegrationConfig.Additions[4] }
                    };

                var client = new System.Net.Http.HttpClient();
                var content = new System.Net.Http.FormUrlEncodedContent(values);
                // Blocks on Result, so the calling GET waits until the token request completes. If
                // the token endpoint answers with a failure status nothing is updated and the
                // request goes out with the existing token.
                var call = client.PostAsync(DataIntegrationConfig.Additions[2], content).Result;
                if (call.IsSuccessStatusCode)
                {
                    var jObject = Newtonsoft.Json.Linq.JObject.Parse(call.Content.ReadAsStringAsync().Result);
                    // Both the new access token and the new refresh token are saved, since the
                    // next refresh posts whatever Additions[0] holds.
                    DataIntegrationConfig.Token = jObject.GetValue("access_token").ToString();
                    DataIntegrationConfig.Additions[0] = jObject.GetValue("refresh_token").ToString();
                    // Stores expiry as now plus expires_in seconds, e.g. expires_in 3600 read at
                    // 10:00 gives 11:00; the check above then refreshes from 10:59. It is written with
                    // the current culture's format, which Convert.ToDateTime reads back under that
                    // same culture.
                    DataIntegrationConfig.Additions[1] = DateTime.Now.AddSeconds(Double.Parse(jObject.GetValue("expires_in").ToString())).ToLocalTime().ToString();
                }
            }
        }
    }
}
