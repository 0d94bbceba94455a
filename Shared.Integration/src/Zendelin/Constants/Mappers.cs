using System.Collections.Generic;
using Shared.Integration.Enums;

namespace Shared.Integration.Zendelin.Constants
{
	/// <summary>
	/// Public clas service for Mapper.
	/// </summary>
	public class Mappers
	{
		/// <summary>
		/// Esport document association dictionary.
		/// </summary>
		public static Dictionary<IdentityDocumentType, int> EsportToZendelinDocTypes = new Dictionary<IdentityDocumentType, int>
		{
			{IdentityDocumentType.Outro,6 },
			{IdentityDocumentType.NIF,11 },
			{IdentityDocumentType.BI,1 },
			{IdentityDocumentType.CarteiraProf,4 },
		};
	}
}
