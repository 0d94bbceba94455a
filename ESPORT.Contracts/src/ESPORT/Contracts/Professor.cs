/*
 * Data contract for a professional, holding an optional Guid id, a name, a card name and an image.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Professor
	{
		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string CardName { get; set; }

		[DataMember]
		public string Image { get; set; }
	}
}
