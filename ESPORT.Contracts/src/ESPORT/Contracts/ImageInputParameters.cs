using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Source follows a "source-imgid" format, and 's' is applied when no source is given. For
    /// example, "s-201" asks for image 201 from source 's'.
    /// </summary>
    [DataContract]
    public class ImageInputParameters : GeneralInputParameters
    {
        /// <summary>
        /// Way of the image that provides the request.
        /// Format notation 'source-imgid'.
        /// The default source is 's' PW.
        /// IE: 's-201' will be requested from PWE contents.
        /// If no source was informed the 's' was applied by default.
        /// </summary>
        [DataMember]
        public string Source { get; set; }
    }
}
