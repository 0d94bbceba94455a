using System.Collections.Generic;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;

namespace Shared.Integration.Lorriria.Translators
{
    /// <summary>
    /// Builds the ERP customer (GRLENT record) from an ESPORT entity.
    /// </summary>
    public class DataEntityToLorririaEntityTranslator : ITranslator
    {
        public object Translate(object source, bool invert = false)
        {
            var item = source as IDataEntity;
            if (item == null)
                return null;

            var ent = new LorririaGrlEntity
            {
                GrlTpEnti = item.EntityType == EntityClass.Entidade ? "C" : "S",
                GrlNomeFEnti = item.FullName,
                GrlDtNasc = item.BirthDay?.ToString("dd/MM/yyyy"),
                GrlSexo = item.Sex == GenderType.Male ? "M" : item.Sex == GenderType.Femail ? "F" : null,
                GrlNumContrib = item.VatNo,
                GrlTelefone = item.PhoneFirst,
                GrlEmail = item.EmailFirst,
                GrlCodTpIdent = Mappers.EsportToLorririaDocTypes[item.IdentityDocType],
                GrlNumIdent = item.IdentityDocNumber,
                GrlDesigRuaResid = item.AddressFirst,
                GrlCodPostResid = item.PostalCode,
                GrlDesigPostResid = item.Locality,
                GrlDesigConcResid = item.District,
                GrlCodPais = item.Country,
            };

            // ExternalID is "entity number.address number", as Insert returns it.
            var ids = item.ExternalID?.Split('.') ?? new string[0];
            if (ids.Length > 0 && int.TryParse(ids[0], out int numFEnti))
                ent.GrlNumFEnti = numFEnti;
            if (ids.Length > 1 && int.TryParse(ids[1], out int numMora))
                ent.GrlNumMora = numMora;

            return ent;
        }
    }
}
