/*
 * Two data contracts for stored answers. FormsAnswers carries several typed slots (a string, two
 * dates, two hour strings, two ints, two decimals, a bool and the resp_bdvalor and resp_bdtexto
 * strings), a list of FormsAnswersBlobs and a FormQuestions in Question. FormsAnswersBlobs holds
 * raw bytes with mime type, file name, order, a SizeDesc string and a Base64 string.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormsAnswers
    {

        [DataMember]
        public int resp_id { get; set; }


        [DataMember]
        public int? resp_rmaid { get; set; }


        [DataMember]
        public int? resp_perid { get; set; }


        [DataMember]
        public int? resp_prpid { get; set; }


        /// <summary>
        /// Every value slot is a reference or nullable type, so unset slots serialize as null
        /// rather than as zero or false.
        /// </summary>
        [DataMember]
        public string resp_str { get; set; }


        [DataMember]
        public DateTime? resp_data1 { get; set; }


        [DataMember]
        public DateTime? resp_data2 { get; set; }


        /// <summary>
        /// Hour values are strings, not TimeSpan, so their format is not checked here.
        /// </summary>
        [DataMember]
        public string resp_hora1 { get; set; }

        [DataMember]
        public string resp_hora2 { get; set; }


        [DataMember]
        public int? resp_int1 { get; set; }


        [DataMember]
        public int? resp_int2 { get; set; }

        [DataMember]
        public decimal? resp_dec1 { get; set; }

        [DataMember]
        public decimal? resp_dec2 { get; set; }

        [DataMember]
        public bool? resp_bit { get; set; }

        [DataMember]
        public int? resp_ordem { get; set; }

        [DataMember]
        public string resp_bdvalor { get; set; }

        [DataMember]
        public string resp_bdtexto { get; set; }

        /// <summary>
        /// Null until assigned, like every list in these contracts.
        /// </summary>
        [DataMember]
        public List<FormsAnswersBlobs> Blobs { get; set; }

        /// <summary>
        /// A populated FormQuestions here is serialized in full, including its opcoes and
        /// Translations lists, with each answer.
        /// </summary>
        [DataMember]
        public FormQuestions Question { get; set; }
    }

    [DataContract]
    public class FormsAnswersBlobs
    {

        [DataMember]
        public int rblo_id { get; set; }


        [DataMember]
        public int? rblo_rmaid { get; set; }


        [DataMember]
        public int? rblo_respid { get; set; }


        [DataMember]
        public int? rblo_perid { get; set; }


        /// <summary>
        /// rblo_blob and Base64 are separate members and both are serialized when set; nothing here
        /// keeps them consistent.
        /// </summary>
        [DataMember]
        public byte[] rblo_blob { get; set; }


        [DataMember]
        public string rblo_mimetype { get; set; }


        [DataMember]
        public string rblo_filename { get; set; }


        [DataMember]
        public int? rblo_ordem { get; set; }

        /// <summary>
        /// A stored string, not computed from the length of rblo_blob.
        /// </summary>
        [DataMember]
        public string SizeDesc { get; set; }

        [DataMember]
        public string Base64 { get; set; }
    }
}
