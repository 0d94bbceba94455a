/*
 * Carries an activity enrollment between the service layer and its callers. It holds centre,
 * project, fee and enrollment ids, the chosen fee and its mandatory fees, document numbering
 * fields, email and SMS flags, several payment strings, a token and the list of schedule slots.
 * The nested slot type builds one slot from an XML node by reading its attributes by name. It sets
 * the slot's start and end by adding the node's time texts to a given start date, then fills
 * display fields used to pick and label the slot.
 */
using System;
using System.Collections.Generic;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using System.Xml;

namespace ESPORT.BLL
{
    [System.SerializableAttribute()]
    public class ActivitieEnrollmentWS
    {
        #region Properties
        public string CenId { get; set; }
        public Guid? ProId { get; set; }
        public string ProNome { get; set; }
        public Guid? TaxId { get; set; }
        public Guid? InsID { get; set; }
        public int OrderID { get; set; }
        public bool? InsertHorario { get; set; }
        public spo_WS_selectProjectoTaxas_Result Taxa { get; set; }
        public List<spo_WS_selectProjectoTaxas_Result> TaxasObrigatorias { get; set; }
        public int? DocEmpId { get; set; }
        public string DocCenId { get; set; }
        public string DocCodTD { get; set; }
        public int? DocNumero { get; set; }
        public DateTime DocData { get; set; }
        /// <summary>
        /// When no list has been assigned, the getter returns a new empty list on each read and
        /// does not store it, so items added to that result are lost; assign a list through the
        /// setter before adding to it.
        /// </summary>
        public List<spo_selectCentrosProjectosHorarios_Result_select> HomLst
        {
            get
            {
                if (_CentrosProjectosHorario != null)
                    return _CentrosProjectosHorario;
                else
                    return new List<spo_selectCentrosProjectosHorarios_Result_select>();
            }
            set { _CentrosProjectosHorario = value; }
        }
        public DateTime insInicio { get; set; }
        public bool isEpoca { get; set; }
        public bool ConfEmail { get; set; }
        public bool ConfSms { get; set; }
        public string Entity { get; set; }
        public string Reference { get; set; }
        public string MBValue { get; set; }
        public string SIBSID { get; set; }
        public Guid? Token { get; set; }
        public DateTime DTVal { get; set; }
        #endregion Properties

        private List<spo_selectCentrosProjectosHorarios_Result_select> _CentrosProjectosHorario;

        public ActivitieEnrollmentWS()
        {
        }

        /// <summary>
        /// A schedule slot built for the web service: HorariosWS fields plus a generated id, a
        /// selection flag, a display subject and an optional image.
        /// </summary>
        [System.SerializableAttribute()]
        public class spo_selectCentrosProjectosHorarios_Result_select : HorariosWS
        {
            public spo_selectCentrosProjectosHorarios_Result_select()
            {

            }

            /// <summary>
            /// Every attribute named here must exist on nodeProj, because the attribute indexer
            /// returns null for a missing name and reading .Value then throws
            /// NullReferenceException. Blank values are only tolerated where an IsNullOrWhiteSpace
            /// check guards them.
            /// </summary>
            public spo_selectCentrosProjectosHorarios_Result_select(XmlNode nodeProj, DateTime dtInicio)
            {
                TIPOHORI = Convert.ToInt16(nodeProj.Attributes["TIPOHORI"].Value);
                HORAINI = nodeProj.Attributes["HORAINI"].Value;
                HORAFIM = nodeProj.Attributes["HORAFIM"].Value;
                PRO_SIGLA = nodeProj.Attributes["PRO_SIGLA"].Value;
                // A blank logo gives a null PRO_LOGO, but any non-blank text must be valid GUID
                // text or the Guid constructor throws FormatException; HOR_ID and PRO_ID below
                // have no blank check at all.
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["PRO_LOGO"].Value))
                    PRO_LOGO = new Guid(nodeProj.Attributes["PRO_LOGO"].Value);
                else
                    PRO_LOGO = null;
                PRO_COR = nodeProj.Attributes["PRO_COR"].Value;
                HOR_NOME = nodeProj.Attributes["HOR_NOME"].Value;
                HOR_ID = new Guid(nodeProj.Attributes["HOR_ID"].Value);
                HOD_ID = !string.IsNullOrWhiteSpace(nodeProj.Attributes["HOD_ID"].Value) ? new Guid(nodeProj.Attributes["HOD_ID"].Value) : (Guid?)null;
                PRO_ID = new Guid(nodeProj.Attributes["PRO_ID"].Value);
                PRO_NOME = nodeProj.Attributes["PRO_NOME"].Value;
                PRO_SIGLA = nodeProj.Attributes["PRO_SIGLA"].Value;
                PRO_LINK = nodeProj.Attributes["PRO_LINK"].Value;
                IND_NOME = nodeProj.Attributes["IND_NOME"].Value;
                HOD_DTINI = dtInicio;
                // With HORAINI "09:30" and HORAFIM "10:15", DTINICIO is dtInicio plus 9 h 30 min
                // and DTTERMINO is dtInicio plus 10 h 15 min, so both are times on that day only
                // when dtInicio is at midnight.
                DTINICIO = dtInicio.AddTicks(TimeSpan.Parse(nodeProj.Attributes["HORAINI"].Value).Ticks);
                DTTERMINO = dtInicio.AddTicks(TimeSpan.Parse(nodeProj.Attributes["HORAFIM"].Value).Ticks);
                HOR_NXSEMANA = Convert.ToInt16(nodeProj.Attributes["HOR_NXSEMANA"].Value);
                // One attribute fills both CONTROLOVAGAS and HOR_CONTROLAVAGAS; Convert.ToBoolean
                // accepts only "true" or "false" in any case, so text such as "1" throws
                // FormatException.
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["CONTROLOVAGAS"].Value))
                {
                    CONTROLOVAGAS = Convert.ToBoolean(nodeProj.Attributes["CONTROLOVAGAS"].Value);
                    HOR_CONTROLAVAGAS = Convert.ToBoolean(nodeProj.Attributes["CONTROLOVAGAS"].Value);
                }
                // Each guarded value below is parsed only when non-blank, so a blank attribute
                // leaves its property at its default.
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_MAXINSC"].Value))
                {
                    HOR_MAXINSC = Convert.ToInt32(nodeProj.Attributes["HOR_MAXINSC"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_INSC_EA"].Value))
                {
                    HOR_INSC_EA = Convert.ToInt32(nodeProj.Attributes["HOR_INSC_EA"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_INSC_ES"].Value))
                {
                    HOR_INSC_ES = Convert.ToInt32(nodeProj.Attributes["HOR_INSC_ES"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_VAGAS_CO"].Value))
                {
                    HOR_VAGAS_CO = Convert.ToInt32(nodeProj.Attributes["HOR_VAGAS_CO"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_VAGAS_SO"].Value))
                {
                    HOR_VAGAS_SO = Convert.ToInt32(nodeProj.Attributes["HOR_VAGAS_SO"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_OVERBOOKING"].Value))
                {
                    HOR_OVERBOOKING = Convert.ToInt32(nodeProj.Attributes["HOR_OVERBOOKING"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["LOTCHECKIN"].Value))
                {
                    LOTCHECKIN = Convert.ToInt32(nodeProj.Attributes["LOTCHECKIN"].Value);
                }

                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_MARCADA"].Value))
                {
                    HOR_MARCADA = Convert.ToBoolean(nodeProj.Attributes["HOR_MARCADA"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_RESERVADA"].Value))
                {
                    HOR_RESERVADA = Convert.ToBoolean(nodeProj.Attributes["HOR_RESERVADA"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["HOR_MOV_ID"].Value))
                {
                    HOR_MOV_ID = new Guid(nodeProj.Attributes["HOR_MOV_ID"].Value);
                }
                if (!string.IsNullOrWhiteSpace(nodeProj.Attributes["PODE_MARCAR"].Value))
                {
                    PODE_MARCAR = Convert.ToBoolean(nodeProj.Attributes["PODE_MARCAR"].Value);
                }

                // Each parse gets a fresh GUID unrelated to HOR_ID, so parsing the same node twice
                // gives two distinct ids.
                id = System.Guid.NewGuid();
                selected = false;
                // HOR_NOME "Yoga" with PRO_SIGLA "YG" gives "Yoga (YG)"; a blank PRO_SIGLA gives
                // just "Yoga".
                subject = HOR_NOME + (!string.IsNullOrWhiteSpace(PRO_SIGLA) ? " (" + PRO_SIGLA + ")" : "");
            }

            #region Properties
            public Guid id { get; set; }
            public bool selected { get; set; }
            public string subject { get; set; }
            public byte[] mainImage { get; set; }
            #endregion Properties

        }

    }

}
