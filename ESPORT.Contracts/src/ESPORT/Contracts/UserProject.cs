/*
 * Data contract in which only upr_indid has [DataMember]; data contract serialization leaves out
 * every other upr_ property.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class UserProject
	{
		[DataMember]
		public Guid upr_indid { get; set; }

		/// <summary>
		/// This value exists only in memory and is not serialized.
		/// </summary>
		public Guid upr_cprid { get; set; }

		public string upr_perfil { get; set; }

		public bool? upr_indicadores { get; set; }

		public short? upr_nivelrem { get; set; }

		public string upr_aulahora { get; set; }

		public decimal? upr_valorunit { get; set; }

		public Guid? upr_opmodified { get; set; }

		public DateTime? upr_dtmodified { get; set; }
	}
}
