/*
 * Data contract for a project that can nest child projects in Children and carries a Hierarchy id
 * and level. Equals, GetHashCode, CompareTo and the IComparer<Project> Compare all use only Id.
 * Instances with equal Ids therefore count as equal, whatever their other fields hold.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Project : IComparable, IComparer<Project>
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Initials { get; set; }

		[DataMember]
		public string Image { get; set; }

		/// <summary>
		/// ImageId has no [DataMember], so it is not serialized.
		/// </summary>
		public Guid? ImageId { get; set; }

		[DataMember]
		public string Color { get; set; }

		[DataMember]
		public string ProjectType { get; set; }

		[DataMember]
		public string Objectives { get; set; }

		[DataMember]
		public bool IsEvaluation { get; set; }

		[DataMember]
		public bool IsService { get; set; }

		[DataMember]
		public bool IsReservation { get; set; }

		[DataMember]
		public Guid? Hierarchy { get; set; }

		[DataMember]
		public short? HierarchyLevel { get; set; }

		[DataMember]
		public Guid? CprId { get; set; }

		[DataMember]
		public string CenId { get; set; }

		[DataMember]
		public List<Project> Children { get; set; }

		public int CompareTo(object obj)
		{
			// A null or non-Project argument fails the is test and ends in an ArgumentException.
			if (obj is Project)
			{
				// The Ids are compared as strings, so the order follows the text of each Guid.
				return Id.ToString().CompareTo((obj as Project).Id.ToString());
			}
			throw new ArgumentException("Wrong data type.");
		}

		int IComparer<Project>.Compare(Project x, Project y)
		{
			// Both arguments are dereferenced, so neither may be null.
			return string.Compare(x.Id.ToString(), y.Id.ToString());
		}

		public override bool Equals(object obj)
		{
			Project p = obj as Project;
			if (p != null) { return this.Id.Equals(p.Id); }

			return false;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode();
		}

		[DataMember]
		public string Description { get; set; }
	}
}
