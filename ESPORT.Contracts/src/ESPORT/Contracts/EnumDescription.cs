/*
 * Two data contracts that describe an enum for serialization: EnumDescription holds a Name and its
 * ValueDescription entries, and each entry carries the integer Value, the enum member text, a
 * description and a display string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class EnumDescription
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public IEnumerable<ValueDescription> Values { get; set; }
    }


    [DataContract]
    public class ValueDescription
    {
        /// <summary>
        /// The integer and the EnumValue text are stored separately, so nothing here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public int Value { get; set; }

        [DataMember]
        public string EnumValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Display { get; set; }
    }
}
