using System.Linq;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Translators
{
    /// <summary>
    /// Builds an ESPORT entity from the ERP customer (GRLENT record). ExternalID becomes
    /// "entity number.address number".
    /// </summary>
    public class LorririaEntityToDataEntityTranslator : ITranslator
    {
        public object Translate(object source, bool invert = false)
        {
            var ent = source as LorririaGrlEntity;
            if (ent == null)
                return null;

            return new LorririaEntity
            {
                ID = ent.GrlNumFEnti.ToString(),
                ExternalID = string.Join(".", ent.GrlNumFEnti, ent.GrlNumMora),
                EntityType = ent.GrlTpEnti == "C" ? EntityClass.Entidade : EntityClass.Individuo,
                FullName = ent.GrlNomeFEnti,
                BirthDay = DateUtilities.ParseDateFromString(ent.GrlDtNasc),
                Sex = ent.GrlSexo == "M" ? GenderType.Male : ent.GrlSexo == "F" ? GenderType.Femail : GenderType.Undefined,
                VatNo = ent.GrlNumContrib,
                PhoneFirst = ent.GrlTelefone,
                EmailFirst = ent.GrlEmail,
                IdentityDocType = Mappers.EsportToLorririaDocTypes.FirstOrDefault(e => e.Value == ent.GrlCodTpIdent).Key,
                IdentityDocNumber = ent.GrlNumIdent,
                AddressFirst = ent.GrlDesigRuaResid,
                PostalCode = ent.GrlCodPostResid,
                Locality = ent.GrlDesigPostResid,
                District = ent.GrlDesigConcResid,
                Country = ent.GrlCodPais,
            };
        }
    }
}
