/*
 * Plain counterpart of Project without data contract attributes. It adds ImageBytes for raw image
 * data and holds Children as an IEnumerable of proxies. It defines no equality or ordering, so
 * instances compare by reference.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.Contracts
{
	public class ProjectProxy
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Initials { get; set; }
		public byte[] ImageBytes { get; set; }
		public string Image { get; set; }
		public Guid? ImageId { get; set; }
		public string Color { get; set; }
		public string ProjectType { get; set; }
		public string Objectives { get; set; }
		public bool IsEvaluation { get; set; }
		public bool IsService { get; set; }
		public bool IsReservation { get; set; }
		public Guid? Hierarchy { get; set; }
		public short? HierarchyLevel { get; set; }
		public Guid? CprId { get; set; }
		public string CenId { get; set; }
		public IEnumerable<ProjectProxy> Children { get; set; }
	}
}
