/*
 * Base request contract inherited by most contracts here, carrying the action, paging, app type,
 * device, user id and language. Language is stored raw and normalized to one of CULTURES on each
 * read.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class GeneralInputParameters
    {
        public static readonly string[] CULTURES = new[] { "de-DE", "es-ES", "fr-FR", "en-GB", "pt-PT" };

        public const string DEFAULT_CULTURE = "pt-PT";

        /// <summary>
        /// Backing field for Language. It is not a DataMember, so serialization always writes the
        /// getter's normalized culture, never the raw value.
        /// </summary>
        private string cultureId;

        [DataMember]
        public Actions Action { get; set; }

        [DataMember]
        public int? PageLimit { get; set; }

        [DataMember]
        public int? PageNumber { get; set; }

        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public Guid? UsrId { get; set; }

        [DataMember]
        public string Language
        {
            get
            {
                string lang;

                if (!string.IsNullOrWhiteSpace(cultureId) && cultureId.Length >= 2)
                {
                    // Matching uses the first two characters and is case-sensitive. For example,
                    // "en-US" gives "en" and returns "en-GB", while "EN" or "it" match nothing and
                    // fall back to "pt-PT". Every entry in CULTURES has a distinct prefix, so at
                    // most one can match.
                    lang = CULTURES.FirstOrDefault(e => e.StartsWith(string.Concat(cultureId.Take(2))));

                    if (lang == null)
                        return DEFAULT_CULTURE;

                    return lang;
                }
                else
                {
                    // Null, whitespace-only and one-character values also resolve to
                    // DEFAULT_CULTURE.
                    lang = DEFAULT_CULTURE;
                }

                return lang;
            }
            set
            {
                cultureId = value;
            }
        }
    }
}
