using System;

namespace ESPORT.Attributes
{
	/// <summary>
	/// Class that indicates the namespace of an AMA structure.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = false)]
	public class AmaNameSpaceAttribute : Attribute
	{
		/// <summary>
		/// Set only by the constructor; may be null because the constructor does not check it.
		/// </summary>
		public string URI { get; private set; }

		/// <summary>
		/// Inherited is false, so a field keeps no namespace from a base declaration.
		/// </summary>
		public AmaNameSpaceAttribute(string uri)
		{
			URI = uri;
		}
	}
}
