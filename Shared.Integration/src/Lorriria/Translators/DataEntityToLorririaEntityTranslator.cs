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
            return Translate<LorririaGrlEntity>(source as IDataEntity, Mappers.EsportToLorririaDocTypes);
        }

        /// <summary>
        /// Fills the record by field name, so the Zendelin record (same fields, its own document-type map) is built here too.
        /// </summary>
        internal static TEnt Translate<TEnt>(IDataEntity item, Dictionary<IdentityDocumentType, int> docTypes) where TEnt : class, new()
        {
            if (item == null)
                return null;

            dynamic ent = new TEnt();
            ent.GrlTpEnti = item.EntityType == EntityClass.Entidade ? "C" : "S";
            ent.GrlNomeFEnti = item.FullName;
            ent.GrlDtNasc = item.BirthDay?.ToString("dd/MM/yyyy");
            ent.GrlSexo = item.Sex == GenderType.Male ? "M" : item.Sex == GenderType.Femail ? "F" : null;
            ent.GrlNumContrib = item.VatNo;
            ent.GrlTelefone = item.PhoneFirst;
            ent.GrlEmail = item.EmailFirst;
            ent.GrlCodTpIdent = docTypes[item.IdentityDocType];
            ent.GrlNumIdent = item.IdentityDocNumber;
            ent.GrlDesigRuaResid = item.AddressFirst;
            ent.GrlCodPostResid = item.PostalCode;
            ent.GrlDesigPostResid = item.Locality;
            ent.GrlDesigConcResid = item.District;
            ent.GrlCodPais = item.Country;

            // ExternalID is "entity number.address number", as Insert returns it.
            var ids = item.ExternalID?.Split('.') ?? new string[0];
            if (ids.Length > 0 && int.TryParse(ids[0], out int numFEnti))
                ent.GrlNumFEnti = numFEnti;
            if (ids.Length > 1 && int.TryParse(ids[1], out int numMora))
                ent.GrlNumMora = numMora;

            return (TEnt)ent;
        }
    }
}
