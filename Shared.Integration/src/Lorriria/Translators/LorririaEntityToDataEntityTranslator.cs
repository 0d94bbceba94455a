/*
 * Builds an ESPORT entity from an ERP customer record. Record fields are read through dynamic into
 * typed locals, so a record type with the same property names can be read too. ID is the entity
 * number, and ExternalID joins the entity and address numbers with a dot, the form
 * DataEntityToLorririaEntityTranslator splits again. Sex and entity type are mapped from single
 * letters, and the document type comes from a reverse lookup in the given map.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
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
        /// <summary>
        /// A source that is not a LorririaGrlEntity gives null.
        /// </summary>
        public object Translate(object source, bool invert = false)
        {
            var ent = source as LorririaGrlEntity;
            if (ent == null)
                return null;

            return Translate<LorririaEntity>(ent, Mappers.EsportToLorririaDocTypes);
        }

        /// <summary>
        /// Reads the record by field name, so the Zendelin record (same fields, its own document-type map) is read here too.
        /// </summary>
        internal static TEnt Translate<TEnt>(object source, Dictionary<IdentityDocumentType, int> docTypes) where TEnt : class, IDataEntity, new()
        {
            dynamic ent = source;
            // These conversions happen at run time, so the record's properties must convert to int
            // or string.
            int numFEnti = ent.GrlNumFEnti, numMora = ent.GrlNumMora, codTpIdent = ent.GrlCodTpIdent;
            string tpEnti = ent.GrlTpEnti, dtNasc = ent.GrlDtNasc, sexo = ent.GrlSexo;

            // Entity 1234 at address 2 gives ExternalID "1234.2". A code missing from docTypes
            // yields default(IdentityDocumentType), since FirstOrDefault returns an empty pair.
            return new TEnt
            {
                ID = numFEnti.ToString(),
                ExternalID = string.Join(".", numFEnti, numMora),
                EntityType = tpEnti == "C" ? EntityClass.Entidade : EntityClass.Individuo,
                FullName = ent.GrlNomeFEnti,
                BirthDay = DateUtilities.ParseDateFromString(dtNasc),
                Sex = sexo == "M" ? GenderType.Male : sexo == "F" ? GenderType.Femail : GenderType.Undefined,
                VatNo = ent.GrlNumContrib,
                PhoneFirst = ent.GrlTelefone,
                EmailFirst = ent.GrlEmail,
                IdentityDocType = docTypes.FirstOrDefault(e => e.Value == codTpIdent).Key,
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
