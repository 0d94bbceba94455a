/*
 * Fills #table.field# tags in an HTML string with values read from a list of data records.
 * PrepareHtml splits the text on '#'. For each record and each resulting segment, it checks
 * whether the part before the first dot names a member of Table. When the record's object has the
 * matching data type, it reads the property named by the lowercased part after the dot and
 * replaces the whole "#segment#" in the text. TableType pairs each record object with a Table tag,
 * which PrepareHtml uses to tell technician records from individual records, since both wrap
 * spoindividuos. Every exception is swallowed, so a tag whose value cannot be read stays in the
 * text, except spoindadicionais tags, which become empty.
 */
using System;
using ESPORT.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ESPORT.Resources;

namespace ESPORT.BLL
{
    /// <summary>
    /// Holds the tag parser, the reflected types it reads properties from, and per-thread slots for
    /// the cast record.
    /// </summary>
    public static class ESportFields
    {
        /// <summary>
        /// Member names are what a tag must start with, spelled exactly and with the same case,
        /// because PrepareHtml tests them with Enum.IsDefined on the raw string; the numbers run 0
        /// to 21.
        /// </summary>
        public enum Table
        {
            [StringValue("empty")]               empty = 0,
            [StringValue("empresa")]             empresa = 1,
            [StringValue("spocentros")]          spocentros = 2,
            [StringValue("spoindividuos")]       spoindividuos = 3,
            [StringValue("spoentidades")]        spoentidades = 4,
            [StringValue("spotaxas")]            spotaxas = 5,
            [StringValue("spoprojectos")]        spoprojectos = 6,
            [StringValue("spoinscricoes")]       spoinscricoes = 7,
            [StringValue("spohorarios_detalhe")] spohorarios_detalhe = 8,
            [StringValue("spohorarios_master")]  spohorarios_master = 9,
            [StringValue("sporecintos")]         sporecintos = 10,
            [StringValue("tecnicos")]            tecnicos = 11,
            [StringValue("spocartoes")]          spocartoes = 12,
            [StringValue("spodocumentos_detalhe")]   spodocumentos_detalhe = 13,
            [StringValue("spodocumentos_master")]    spodocumentos_master = 14,
            [StringValue("spomovime")]           spomovime = 15,
            [StringValue("spoindadicionais")]    spoindadicionais = 16,
            [StringValue("bileventos")]          bileventos = 17,
            [StringValue("bilidentificadores")]  bilidentificadores = 18,
            [StringValue("spocacifos")]          spocacifos = 19,
            [StringValue("spoavaliacao")]        spoavaliacao = 20,
            [StringValue("spodores")]            spodores = 21,
        };


        /// <summary>
        /// The text is passed by ref, so the caller's string is replaced in place. Example: "Nome:
        /// #empresa.nome#." with one TableType(Table.empresa, e) where e.nome is "Clube" splits
        /// into "Nome: ", "empresa.nome" and ".". Only the middle segment names a table, so the
        /// result is "Nome: Clube.". If two records resolve the same tag, the first one in the list
        /// wins, since after its replacement the "#...#" text is gone and later Replace calls find
        /// nothing.
        /// </summary>
        public static void PrepareHtml(ref string _htmlText, List<TableType> _records)
        {
            try
            {
                string[] searchTables = null;
                string fieldValue = "";
                // Splitting happens once, on the text as given, so a filled-in value that itself
                // contains '#' never creates new tags. "#a.b# and #c.d#" yields "", "a.b", " and
                // ", "c.d" and "": text between tags also becomes a segment and is simply rejected
                // below.
                searchTables = _htmlText.Split('#');

                // The outer try covers Split on a null text; this one covers the loops, and the
                // innermost one covers each single lookup, so one bad tag does not stop the
                // others.
                try
                {
                    // run the diferent records
                    foreach (TableType record in _records)
                    {
                        // run tag fiels to be populated with values
                        foreach (string field in searchTables)
                        {
                            // Reset for every segment, so a match or value from the previous
                            // segment cannot be written into this one.
                            bool recordFound = false;

                            fieldValue = "";

                            // Only the first two dot-separated parts are used. A segment with no
                            // dot that equals a table name makes fieldFull[1] throw, which the
                            // inner catch absorbs, leaving the tag unchanged.
                            string[] fieldFull = field.Split('.');
                            if (fieldFull.Length > 0)
                            {
                                // IsDefined compares the exact string, so "Empresa.nome" or "
                                // empresa.nome" is rejected here even though Parse below ignores
                                // case.
                                if (Enum.IsDefined(typeof(Table), fieldFull[0]))
                                {
                                    try
                                    {
                                        // Parse ignores case, but IsDefined has already required
                                        // an exact match, so the case rule in effect is the strict
                                        // one.
                                        switch ((Table)Enum.Parse(typeof(Table), fieldFull[0], true))
                                        {
                                            case Table.empresa:
                                                // For this case and the other single-entity cases
                                                // except the two spoindividuos ones, only the
                                                // object's data type is checked, not the record's
                                                // tag; any record wrapping an empresa answers
                                                // empresa tags.
                                                if ((record.GetTable() as ESPORT.DataModel.empresa) != null)
                                                {
                                                    recordFound = true;
                                                    rEmpresa = (ESPORT.DataModel.empresa)record.GetTable();
                                                    // Property names are matched exactly against the
                                                    // lowercased field part, so "#empresa.Nome#" looks
                                                    // for "nome". A missing property or a null value
                                                    // throws before Replace is reached, and the tag
                                                    // stays in the text.
                                                    fieldValue = tEmpresa.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rEmpresa, null).ToString();
                                                }
                                                break;
                                            case Table.spocentros:
                                                if ((record.GetTable() as ESPORT.DataModel.spocentros) != null)
                                                {
                                                    recordFound = true;
                                                    rCentro = (ESPORT.DataModel.spocentros)record.GetTable();
                                                    fieldValue = tCentro.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rCentro, null).ToString();
                                                }
                                                break;
                                            case Table.tecnicos:
                                                // tecnicos and spoindividuos records both wrap
                                                // spoindividuos, so the Table tag decides which tag
                                                // prefix a record answers. A record tagged tecnicos
                                                // fills only #tecnicos.x#, and both read properties
                                                // through tIndividuo.
                                                if ((record.GetTable() as ESPORT.DataModel.spoindividuos) != null && record.GetType() == Table.tecnicos)
                                                {
                                                    recordFound = true;
                                                    rTecnico = (ESPORT.DataModel.spoindividuos)record.GetTable();
                                                    fieldValue = tIndividuo.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rTecnico, null).ToString();
                                                }
                                                break;
                                            case Table.spoindividuos:
                                                // The tag check keeps a technician record from also
                                                // filling #spoindividuos.x# tags.
                                                if ((record.GetTable() as ESPORT.DataModel.spoindividuos) != null && record.GetType() == Table.spoindividuos)
                                                {
                                                    recordFound = true;
                                                    rIndividuo = (ESPORT.DataModel.spoindividuos)record.GetTable();
                                                    fieldValue = tIndividuo.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rIndividuo, null).ToString();
                                                }
                                                break;
                                            case Table.spocartoes:
                                                if ((record.GetTable() as ESPORT.DataModel.spocartoes) != null)
                                                {
                                                    recordFound = true;
                                                    rCartao = (ESPORT.DataModel.spocartoes)record.GetTable();
                                                    fieldValue = tCartao.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rCartao, null).ToString();
                                                }
                                                break;
                                            case Table.spoentidades:
                                                if ((record.GetTable() as ESPORT.DataModel.spoentidades) != null)
                                                {
                                                    recordFound = true;
                                                    rEntidade = (ESPORT.DataModel.spoentidades)record.GetTable();
                                                    fieldValue = tEntidade.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rEntidade, null).ToString();
                                                }
                                                break;
                                            case Table.spotaxas:
                                                if ((record.GetTable() as ESPORT.DataModel.spotaxas) != null)
                                                {
                                                    recordFound = true;
                                                    rTaxa = (ESPORT.DataModel.spotaxas)record.GetTable();
                                                    fieldValue = tTaxa.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rTaxa, null).ToString();
                                                }
                                                break;
                                            case Table.spoprojectos:
                                                if ((record.GetTable() as ESPORT.DataModel.spoprojectos) != null)
                                                {
                                                    recordFound = true;
                                                    rProjecto = (ESPORT.DataModel.spoprojectos)record.GetTable();
                                                    fieldValue = tProjecto.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rProjecto, null).ToString();
                                                }
                                                break;
                                            case Table.spoinscricoes:
                                                if ((record.GetTable() as ESPORT.DataModel.spoinscricoes) != null)
                                                {
                                                    recordFound = true;
                                                    rInscricao = (ESPORT.DataModel.spoinscricoes)record.GetTable();
                                                    fieldValue = tInscricao.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rInscricao, null).ToString();
                                                }
                                                break;
                                            case Table.spohorarios_detalhe:
                                                if ((record.GetTable() as ESPORT.DataModel.spohorarios_detalhe) != null)
                                                {
                                                    recordFound = true;
                                                    rHorarioDetalhe = (ESPORT.DataModel.spohorarios_detalhe)record.GetTable();
                                                    fieldValue = tHorarioDetalhe.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rHorarioDetalhe, null).ToString();
                                                }
                                                break;
                                            case Table.spohorarios_master:
                                                if ((record.GetTable() as ESPORT.DataModel.spohorarios_master) != null)
                                                {
                                                    recordFound = true;
                                                    rHorarioMaster = (ESPORT.DataModel.spohorarios_master)record.GetTable();
                                                    fieldValue = tHorarioMaster.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rHorarioMaster, null).ToString();
                                                }
                                                break;
                                            case Table.spodocumentos_detalhe:
                                                if ((record.GetTable() as ESPORT.DataModel.spodocumentos_detalhe) != null)
                                                {
                                                    recordFound = true;
                                                    rDocumentoDetalhe = (ESPORT.DataModel.spodocumentos_detalhe)record.GetTable();
                                                    fieldValue = tDocumentoDetalhe.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rDocumentoDetalhe, null).ToString();
                                                }
                                                break;
                                            case Table.spodocumentos_master:
                                                if ((record.GetTable() as ESPORT.DataModel.spodocumentos_master) != null)
                                                {
                                                    recordFound = true;
                                                    rDocumentoMaster = (ESPORT.DataModel.spodocumentos_master)record.GetTable();
                                                    fieldValue = tDocumentoMaster.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rDocumentoMaster, null).ToString();
                                                }
                                                break;
                                            case Table.sporecintos:
                                                if ((record.GetTable() as ESPORT.DataModel.sporecintos) != null)
                                                {
                                                    recordFound = true;
                                                    rRecinto = (ESPORT.DataModel.sporecintos)record.GetTable();
                                                    fieldValue = tRecinto.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rRecinto, null).ToString();
                                                }
                                                break;
                                            case Table.spoindadicionais:
                                                // Here the record holds a list of spoindadicionais
                                                // rather than one entity, and the tag must also be
                                                // spoindadicionais.
                                                if ((record.GetTable() as List<ESPORT.DataModel.spoindadicionais>) != null && record.GetType() == Table.spoindadicionais)
                                                {
                                                    // recordFound is set before the lookup, so when the
                                                    // Guid does not parse or no item matches, fieldValue
                                                    // stays "" and the tag is erased. Example:
                                                    // "#spoindadicionais.abc#" throws in the Guid
                                                    // constructor, the empty catch runs, and the tag is
                                                    // replaced with nothing.
                                                    recordFound = true;
                                                    rIndAdicionais = (List<ESPORT.DataModel.spoindadicionais>)record.GetTable();
                                                    try
                                                    {
                                                        // The part after the dot must be a Guid string the
                                                        // Guid constructor accepts; it is matched against
                                                        // iad_frdid, not against a property name.
                                                        Guid idField = new Guid(fieldFull[1]);
                                                        // The first item with that iad_frdid supplies the
                                                        // value; if none matches, FirstOrDefault gives null
                                                        // and the member access throws into the catch below.
                                                        fieldValue = rIndAdicionais.FirstOrDefault(p => p.iad_frdid == idField).iad_valor;
                                                    }
                                                    catch { }
                                                }
                                                break;
                                            case Table.bileventos:
                                                if ((record.GetTable() as ESPORT.DataModel.bileventos) != null)
                                                {
                                                    recordFound = true;
                                                    rBilEventos = (ESPORT.DataModel.bileventos)record.GetTable();
                                                    fieldValue = tBilEventos.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rBilEventos, null).ToString();
                                                }
                                                break;
                                            case Table.bilidentificadores:
                                                if ((record.GetTable() as ESPORT.DataModel.bilidentificadores) != null)
                                                {
                                                    recordFound = true;
                                                    rBilIdentificadores = (ESPORT.DataModel.bilidentificadores)record.GetTable();
                                                    fieldValue = tBilIdentificadores.GetProperties().FirstOrDefault(p => p.Name == fieldFull[1].ToLower()).GetValue(rBilIdentificadores, null).ToString();
                                                }
                                                break;

                                            // Table members with no case of their own (empty,
                                            // spomovime, spocacifos, spoavaliacao, spodores) land
                                            // here, so their tags are left as written.
                                            default:
                                                break;
                                        }

                                        // Reached only when the data type (and tag, where checked)
                                        // matched and no exception was thrown on the way.
                                        if (recordFound)
                                        {
                                            // String.Replace replaces every occurrence, so a tag
                                            // written twice is filled in both places from this one
                                            // record.
                                            _htmlText = _htmlText.Replace("#" + field + "#", fieldValue);
                                        }
                                    }
                                    catch { }
                                }
                            }

                        }
                    }
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Reflected types used to find a property by name; GetProperties returns only public
        /// properties, so fields or non-public members cannot be read through tags.
        /// </summary>
        private static Type tEmpresa = typeof(ESPORT.DataModel.empresa);
        private static Type tCentro = typeof(ESPORT.DataModel.spocentros);
        private static Type tCartao = typeof(ESPORT.DataModel.spocartoes);
        private static Type tTecnico = typeof(ESPORT.DataModel.spoindividuos);
        private static Type tIndividuo = typeof(ESPORT.DataModel.spoindividuos);
        private static Type tEntidade = typeof(ESPORT.DataModel.spoentidades);
        private static Type tTaxa = typeof(ESPORT.DataModel.spotaxas);
        private static Type tProjecto = typeof(ESPORT.DataModel.spoprojectos);
        private static Type tInscricao = typeof(ESPORT.DataModel.spoinscricoes);
        private static Type tHorarioDetalhe = typeof(ESPORT.DataModel.spohorarios_detalhe);
        private static Type tHorarioMaster = typeof(ESPORT.DataModel.spohorarios_master);
        private static Type tDocumentoDetalhe = typeof(ESPORT.DataModel.spodocumentos_detalhe);
        private static Type tDocumentoMaster = typeof(ESPORT.DataModel.spodocumentos_master);
        private static Type tRecinto = typeof(ESPORT.DataModel.sporecintos);
        private static Type tIndAdicionais = typeof(ESPORT.DataModel.spoindadicionais);
        private static Type tBilEventos = typeof(ESPORT.DataModel.bileventos);
        private static Type tBilIdentificadores = typeof(ESPORT.DataModel.bilidentificadores);

        /// <summary>
        /// These hold the last record cast for each table. They are static, and each thread keeps
        /// its own copy.
        /// </summary>
        [ThreadStatic] private static ESPORT.DataModel.empresa rEmpresa = null;
        [ThreadStatic] private static ESPORT.DataModel.spocentros rCentro = null;
        [ThreadStatic] private static ESPORT.DataModel.spocartoes rCartao = null;
        [ThreadStatic] private static ESPORT.DataModel.spoindividuos rIndividuo = null;
        /// <summary>
        /// Shares its data type with rIndividuo but is written only by the tecnicos case. Each case
        /// assigns its slot immediately before reading it, so no lookup depends on a value left
        /// from an earlier record or call.
        /// </summary>
        [ThreadStatic] private static ESPORT.DataModel.spoindividuos rTecnico = null;
        [ThreadStatic] private static ESPORT.DataModel.spoentidades rEntidade = null;
        [ThreadStatic] private static ESPORT.DataModel.spotaxas rTaxa = null;
        [ThreadStatic] private static ESPORT.DataModel.spoprojectos rProjecto = null;
        [ThreadStatic] private static ESPORT.DataModel.spoinscricoes rInscricao = null;
        [ThreadStatic] private static ESPORT.DataModel.spohorarios_detalhe rHorarioDetalhe = null;
        [ThreadStatic] private static ESPORT.DataModel.spohorarios_master rHorarioMaster = null;
        [ThreadStatic] private static ESPORT.DataModel.spodocumentos_detalhe rDocumentoDetalhe = null;
        [ThreadStatic] private static ESPORT.DataModel.spodocumentos_master rDocumentoMaster = null;
        [ThreadStatic] private static ESPORT.DataModel.sporecintos rRecinto = null;
        [ThreadStatic] private static ESPORT.DataModel.bileventos rBilEventos = null;
        [ThreadStatic] private static ESPORT.DataModel.bilidentificadores rBilIdentificadores = null;

        /// <summary>
        /// Holds the whole list from a spoindadicionais record, not a single item.
        /// </summary>
        [ThreadStatic] private static List<ESPORT.DataModel.spoindadicionais> rIndAdicionais = null;
    }

    /// <summary>
    /// Wraps a record object with the Table tag that PrepareHtml uses to select the tecnicos,
    /// spoindividuos or spoindadicionais case.
    /// </summary>
    public class TableType
    {
        /// <summary>
        /// Set only by the constructor, so the tag cannot change after a TableType is built.
        /// </summary>
        private ESportFields.Table type { get; set; }
        /// <summary>
        /// Typed as object so it can carry either one entity or, for spoindadicionais, a List of
        /// them.
        /// </summary>
        private object table { get; set; }

        /// <summary>
        /// No check ties _table to _type; PrepareHtml tests the object's data type itself and
        /// ignores records whose data type does not fit the tag being filled.
        /// </summary>
        public TableType(ESportFields.Table _type, object _table)
        {
            type = _type;
            table = _table;
        }

        public object GetTable()
        {
            return table;
        }

        /// <summary>
        /// Shares its name with object.GetType. Called through a TableType reference, this method
        /// runs and returns the Table tag; called through an object reference, the runtime type is
        /// returned instead.
        /// </summary>
        public ESportFields.Table GetType()
        {
            return type;
        }
    }

    /// <summary>
    /// Attaches a string to an enum member; in Table every value is spelled the same as its member
    /// name.
    /// </summary>
    public class StringValueAttribute : Attribute
    {
        private string _value;

        /// <summary>
        /// Stores the string exactly as given, with no trimming or null check.
        /// </summary>
        public StringValueAttribute(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Read-only, since _value is assigned only in the constructor.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }
    }

}
