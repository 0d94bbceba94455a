using System;

namespace ESPORT.Attributes
{
	/// <summary>
	/// Class that indicates the method is under the WebService
	/// </summary>
	public class WebServiceIncluded : Attribute
	{

	}
}
