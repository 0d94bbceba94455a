/*
 * Request for app sections that names a Form.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class AppSectionsInputParameters : GeneralInputParameters {
        [DataMember]
        public string Form { get; set; }

        [DataMember]
        public bool IncludeImages { get; set; } = true;

        /// <summary>
        /// DataContractSerializer skips property initializers, so this callback resets
        /// IncludeImages to true before members are read. An explicit false in the payload still
        /// overrides it.
        /// </summary>
        [OnDeserializing]
        private void SetIncludeImagesDefault(StreamingContext context) {
            IncludeImages = true;
        }
    }
}
