/*
 * Translates IdentityDocumentType values into integer codes. Only four types have entries, so
 * looking up any other type finds nothing.
 */
using System.Collections.Generic;
using Shared.Integration.Enums;

namespace Shared.Integration.Lorriria.Constants
{
    public class Mappers
    {
		public static Dictionary<IdentityDocumentType, int> EsportToLorririaDocTypes = new Dictionary<IdentityDocumentType, int>
		{
			{ IdentityDocumentType.NOIDENTIFICATION, 6 },
			{ IdentityDocumentType.QTAG, 11 },
			{ IdentityDocumentType.IDCARD, 1 },
			{ IdentityDocumentType.NIPC, 4 },
		};

	}
}
