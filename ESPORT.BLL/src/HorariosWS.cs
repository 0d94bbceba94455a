/*
 * Extends the generated schedule result with nullable fields that the XML slot parser fills only
 * when a value is present, so an absent value stays null rather than defaulting.
 */
using System;
using System.Web;
using System.Xml.Serialization;


namespace ESPORT.BLL
{
    // Utilzado para servir controlo web service 
    [System.SerializableAttribute()]
    public class HorariosWS : ESPORT.DataModel.spo_selectCentrosProjectosHorarios_Result
    {
        public Int16? HOR_NXSEMANA { get; set; }
        public bool? HOR_CONTROLAVAGAS { get; set; }
        public int? HOR_VAGAS_CO { get; set; }
        public int? HOR_VAGAS_SO { get; set; }
        public bool? HOR_MARCADA { get; set; }
        public bool? HOR_RESERVADA { get; set; }
        public bool? PODE_MARCAR { get; set; }
        public Guid? HOR_MOV_ID { get; set; }
    }
}
