using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {

        public virtual ObjectResult<spo_selectNumPeriodosInscricao_Result> spo_selectNumPeriodosInscricao(Nullable<global::System.DateTime> dataDividas, Nullable<global::System.Guid> insID, Nullable<global::System.DateTime> insInicio, Nullable<global::System.DateTime> insTermino, Nullable<global::System.DateTime> insUltDeb, Nullable<decimal> ins_nperiodos, Nullable<int> ins_npagam, Nullable<bool> ins_jacancelou, Nullable<global::System.DateTime> ins_cancelarem, Nullable<global::System.DateTime> ins_datatransferencia, string ins_tipo, string taxTipo, string taxUnidMed, Nullable<short> nDias, Nullable<bool> spoProporcionalIni, string spoProporcionalFormaIni, Nullable<int> dia1Ini, Nullable<decimal> perc1Ini, Nullable<int> dia2Ini, Nullable<decimal> perc2Ini, Nullable<int> dia3Ini, Nullable<decimal> perc3Ini, Nullable<int> dia4Ini, Nullable<decimal> perc4Ini, Nullable<bool> spoProporcionalFim, string spoProporcionalFormaFim, Nullable<int> dia1Fim, Nullable<decimal> perc1Fim, Nullable<int> dia2Fim, Nullable<decimal> perc2Fim, Nullable<int> dia3Fim, Nullable<decimal> perc3Fim, Nullable<int> dia4Fim, Nullable<decimal> perc4Fim, Nullable<decimal> ins_japago, string tax_unidmedren, Nullable<decimal> tax_quant, Nullable<bool> tax_fixos, Nullable<decimal> tax_per01, Nullable<decimal> tax_qtpost01, Nullable<int> tax_fixo01, Nullable<decimal> tax_per02, Nullable<decimal> tax_qtpost02, Nullable<int> tax_fixo02, Nullable<decimal> tax_per03, Nullable<decimal> tax_qtpost03, Nullable<int> tax_fixo03, Nullable<decimal> tax_per04, Nullable<decimal> tax_qtpost04, Nullable<int> tax_fixo04, Nullable<decimal> tax_per05, Nullable<decimal> tax_qtpost05, Nullable<int> tax_fixo05, Nullable<decimal> tax_per06, Nullable<decimal> tax_qtpost06, Nullable<int> tax_fixo06, Nullable<decimal> tax_per07, Nullable<decimal> tax_qtpost07, Nullable<int> tax_fixo07, Nullable<decimal> tax_per08, Nullable<decimal> tax_qtpost08, Nullable<int> tax_fixo08, Nullable<decimal> tax_per09, Nullable<decimal> tax_qtpost09, Nullable<int> tax_fixo09, Nullable<decimal> tax_per10, Nullable<decimal> tax_qtpost10, Nullable<int> tax_fixo10, Nullable<decimal> tax_per11, Nullable<decimal> tax_qtpost11, Nullable<int> tax_fixo11, Nullable<decimal> tax_per12, Nullable<decimal> tax_qtpost12, Nullable<int> tax_fixo12, Nullable<global::System.DateTime> epo_inicio, Nullable<global::System.DateTime> epo_termino)
        {
            var dataDividasParameter = dataDividas.HasValue ?
                new ObjectParameter("DataDividas", dataDividas) :
                new ObjectParameter("DataDividas", typeof(global::System.DateTime));
    
            var insIDParameter = insID.HasValue ?
                new ObjectParameter("InsID", insID) :
                new ObjectParameter("InsID", typeof(global::System.Guid));
    
            var insInicioParameter = insInicio.HasValue ?
                new ObjectParameter("InsInicio", insInicio) :
                new ObjectParameter("InsInicio", typeof(global::System.DateTime));

            var insTerminoParameter = insTermino.HasValue ?
                new ObjectParameter("InsTermino", insTermino) :
                new ObjectParameter("InsTermino", typeof(global::System.DateTime));

            var insUltDebParameter = insUltDeb.HasValue ?
                new ObjectParameter("InsUltDeb", insUltDeb) :
                new ObjectParameter("InsUltDeb", typeof(global::System.DateTime));

            var ins_nperiodosParameter = ins_nperiodos.HasValue ?
                new ObjectParameter("ins_nperiodos", ins_nperiodos) :
                new ObjectParameter("ins_nperiodos", typeof(decimal));
    
            var ins_npagamParameter = ins_npagam.HasValue ?
                new ObjectParameter("ins_npagam", ins_npagam) :
                new ObjectParameter("ins_npagam", typeof(int));
    
            var ins_jacancelouParameter = ins_jacancelou.HasValue ?
                new ObjectParameter("ins_jacancelou", ins_jacancelou) :
                new ObjectParameter("ins_jacancelou", typeof(bool));
    
            var ins_cancelaremParameter = ins_cancelarem.HasValue ?
                new ObjectParameter("ins_cancelarem", ins_cancelarem) :
                new ObjectParameter("ins_cancelarem", typeof(global::System.DateTime));
    
            var ins_datatransferenciaParameter = ins_datatransferencia.HasValue ?
                new ObjectParameter("ins_datatransferencia", ins_datatransferencia) :
                new ObjectParameter("ins_datatransferencia", typeof(global::System.DateTime));

            var ins_tipoParameter = ins_tipo != null ?
                new ObjectParameter("ins_tipo", ins_tipo) :
                new ObjectParameter("ins_tipo", typeof(string));
    
            var taxTipoParameter = taxTipo != null ?
                new ObjectParameter("TaxTipo", taxTipo) :
                new ObjectParameter("TaxTipo", typeof(string));
    
            var taxUnidMedParameter = taxUnidMed != null ?
                new ObjectParameter("TaxUnidMed", taxUnidMed) :
                new ObjectParameter("TaxUnidMed", typeof(string));
    
            var nDiasParameter = nDias.HasValue ?
                new ObjectParameter("NDias", nDias) :
                new ObjectParameter("NDias", typeof(short));
    
            var spoProporcionalIniParameter = spoProporcionalIni.HasValue ?
                new ObjectParameter("SpoProporcionalIni", spoProporcionalIni) :
                new ObjectParameter("SpoProporcionalIni", typeof(bool));
    
            var spoProporcionalFormaIniParameter = spoProporcionalFormaIni != null ?
                new ObjectParameter("SpoProporcionalFormaIni", spoProporcionalFormaIni) :
                new ObjectParameter("SpoProporcionalFormaIni", typeof(string));
    
            var dia1IniParameter = dia1Ini.HasValue ?
                new ObjectParameter("Dia1Ini", dia1Ini) :
                new ObjectParameter("Dia1Ini", typeof(int));
    
            var perc1IniParameter = perc1Ini.HasValue ?
                new ObjectParameter("Perc1Ini", perc1Ini) :
                new ObjectParameter("Perc1Ini", typeof(decimal));
    
            var dia2IniParameter = dia2Ini.HasValue ?
                new ObjectParameter("Dia2Ini", dia2Ini) :
                new ObjectParameter("Dia2Ini", typeof(int));
    
            var perc2IniParameter = perc2Ini.HasValue ?
                new ObjectParameter("Perc2Ini", perc2Ini) :
                new ObjectParameter("Perc2Ini", typeof(decimal));
    
            var dia3IniParameter = dia3Ini.HasValue ?
                new ObjectParameter("Dia3Ini", dia3Ini) :
                new ObjectParameter("Dia3Ini", typeof(int));
    
            var perc3IniParameter = perc3Ini.HasValue ?
                new ObjectParameter("Perc3Ini", perc3Ini) :
                new ObjectParameter("Perc3Ini", typeof(decimal));
    
            var dia4IniParameter = dia4Ini.HasValue ?
                new ObjectParameter("Dia4Ini", dia4Ini) :
                new ObjectParameter("Dia4Ini", typeof(int));
    
            var perc4IniParameter = perc4Ini.HasValue ?
                new ObjectParameter("Perc4Ini", perc4Ini) :
                new ObjectParameter("Perc4Ini", typeof(decimal));
    
            var spoProporcionalFimParameter = spoProporcionalFim.HasValue ?
                new ObjectParameter("SpoProporcionalFim", spoProporcionalFim) :
                new ObjectParameter("SpoProporcionalFim", typeof(bool));
    
            var spoProporcionalFormaFimParameter = spoProporcionalFormaFim != null ?
                new ObjectParameter("SpoProporcionalFormaFim", spoProporcionalFormaFim) :
                new ObjectParameter("SpoProporcionalFormaFim", typeof(string));
    
            var dia1FimParameter = dia1Fim.HasValue ?
                new ObjectParameter("Dia1Fim", dia1Fim) :
                new ObjectParameter("Dia1Fim", typeof(int));
    
            var perc1FimParameter = perc1Fim.HasValue ?
                new ObjectParameter("Perc1Fim", perc1Fim) :
                new ObjectParameter("Perc1Fim", typeof(decimal));
    
            var dia2FimParameter = dia2Fim.HasValue ?
                new ObjectParameter("Dia2Fim", dia2Fim) :
                new ObjectParameter("Dia2Fim", typeof(int));
    
            var perc2FimParameter = perc2Fim.HasValue ?
                new ObjectParameter("Perc2Fim", perc2Fim) :
                new ObjectParameter("Perc2Fim", typeof(decimal));
    
            var dia3FimParameter = dia3Fim.HasValue ?
                new ObjectParameter("Dia3Fim", dia3Fim) :
                new ObjectParameter("Dia3Fim", typeof(int));

            var perc3FimParameter = perc3Fim.HasValue ?
                new ObjectParameter("Perc3Fim", perc3Fim) :
                new ObjectParameter("Perc3Fim", typeof(decimal));
    
            var dia4FimParameter = dia4Fim.HasValue ?
                new ObjectParameter("Dia4Fim", dia4Fim) :
                new ObjectParameter("Dia4Fim", typeof(int));
    
            var perc4FimParameter = perc4Fim.HasValue ?
                new ObjectParameter("Perc4Fim", perc4Fim) :
                new ObjectParameter("Perc4Fim", typeof(decimal));

            var ins_japagoParameter = ins_japago.HasValue ?
                new ObjectParameter("ins_japago", ins_japago) :
                new ObjectParameter("ins_japago", typeof(decimal));

            var tax_unidmedrenParameter = tax_unidmedren != null ?
                new ObjectParameter("tax_unidmedren", tax_unidmedren) :
                new ObjectParameter("tax_unidmedren", typeof(string));
    
            var tax_quantParameter = tax_quant.HasValue ?
                new ObjectParameter("tax_quant", tax_quant) :
                new ObjectParameter("tax_quant", typeof(decimal));
    
            var tax_fixosParameter = tax_fixos.HasValue ?
                new ObjectParameter("tax_fixos", tax_fixos) :
                new ObjectParameter("tax_fixos", typeof(bool));
    
            var tax_per01Parameter = tax_per01.HasValue ?
                new ObjectParameter("tax_per01", tax_per01) :
                new ObjectParameter("tax_per01", typeof(decimal));
    
            var tax_qtpost01Parameter = tax_qtpost01.HasValue ?
                new ObjectParameter("tax_qtpost01", tax_qtpost01) :
                new ObjectParameter("tax_qtpost01", typeof(decimal));
    
            var tax_fixo01Parameter = tax_fixo01.HasValue ?
                new ObjectParameter("tax_fixo01", tax_fixo01) :
                new ObjectParameter("tax_fixo01", typeof(int));
    
            var tax_per02Parameter = tax_per02.HasValue ?
                new ObjectParameter("tax_per02", tax_per02) :
                new ObjectParameter("tax_per02", typeof(decimal));
    
            var tax_qtpost02Parameter = tax_qtpost02.HasValue ?
                new ObjectParameter("tax_qtpost02", tax_qtpost02) :
                new ObjectParameter("tax_qtpost02", typeof(decimal));
    
            var tax_fixo02Parameter = tax_fixo02.HasValue ?
                new ObjectParameter("tax_fixo02", tax_fixo02) :
                new ObjectParameter("tax_fixo02", typeof(int));
    
            var tax_per03Parameter = tax_per03.HasValue ?
                new ObjectParameter("tax_per03", tax_per03) :
                new ObjectParameter("tax_per03", typeof(decimal));
    
            var tax_qtpost03Parameter = tax_qtpost03.HasValue ?
                new ObjectParameter("tax_qtpost03", tax_qtpost03) :
                new ObjectParameter("tax_qtpost03", typeof(decimal));
    
            var tax_fixo03Parameter = tax_fixo03.HasValue ?
                new ObjectParameter("tax_fixo03", tax_fixo03) :
                new ObjectParameter("tax_fixo03", typeof(int));
    
            var tax_per04Parameter = tax_per04.HasValue ?
                new ObjectParameter("tax_per04", tax_per04) :
                new ObjectParameter("tax_per04", typeof(decimal));
    
            var tax_qtpost04Parameter = tax_qtpost04.HasValue ?
                new ObjectParameter("tax_qtpost04", tax_qtpost04) :
                new ObjectParameter("tax_qtpost04", typeof(decimal));
    
            var tax_fixo04Parameter = tax_fixo04.HasValue ?
                new ObjectParameter("tax_fixo04", tax_fixo04) :
                new ObjectParameter("tax_fixo04", typeof(int));
    
            var tax_per05Parameter = tax_per05.HasValue ?
                new ObjectParameter("tax_per05", tax_per05) :
                new ObjectParameter("tax_per05", typeof(decimal));
    
            var tax_qtpost05Parameter = tax_qtpost05.HasValue ?
                new ObjectParameter("tax_qtpost05", tax_qtpost05) :
                new ObjectParameter("tax_qtpost05", typeof(decimal));
    
            var tax_fixo05Parameter = tax_fixo05.HasValue ?
                new ObjectParameter("tax_fixo05", tax_fixo05) :
                new ObjectParameter("tax_fixo05", typeof(int));
    
            var tax_per06Parameter = tax_per06.HasValue ?
                new ObjectParameter("tax_per06", tax_per06) :
                new ObjectParameter("tax_per06", typeof(decimal));
    
            var tax_qtpost06Parameter = tax_qtpost06.HasValue ?
                new ObjectParameter("tax_qtpost06", tax_qtpost06) :
                new ObjectParameter("tax_qtpost06", typeof(decimal));
    
            var tax_fixo06Parameter = tax_fixo06.HasValue ?
                new ObjectParameter("tax_fixo06", tax_fixo06) :
                new ObjectParameter("tax_fixo06", typeof(int));
    
            var tax_per07Parameter = tax_per07.HasValue ?
                new ObjectParameter("tax_per07", tax_per07) :
                new ObjectParameter("tax_per07", typeof(decimal));
    
            var tax_qtpost07Parameter = tax_qtpost07.HasValue ?
                new ObjectParameter("tax_qtpost07", tax_qtpost07) :
                new ObjectParameter("tax_qtpost07", typeof(decimal));

            var tax_fixo07Parameter = tax_fixo07.HasValue ?
                new ObjectParameter("tax_fixo07", tax_fixo07) :
                new ObjectParameter("tax_fixo07", typeof(int));
    
            var tax_per08Parameter = tax_per08.HasValue ?
                new ObjectParameter("tax_per08", tax_per08) :
                new ObjectParameter("tax_per08", typeof(decimal));
    
            var tax_qtpost08Parameter = tax_qtpost08.HasValue ?
                new ObjectParameter("tax_qtpost08", tax_qtpost08) :
                new ObjectParameter("tax_qtpost08", typeof(decimal));
    
            var tax_fixo08Parameter = tax_fixo08.HasValue ?
                new ObjectParameter("tax_fixo08", tax_fixo08) :
                new ObjectParameter("tax_fixo08", typeof(int));
    
            var tax_per09Parameter = tax_per09.HasValue ?
                new ObjectParameter("tax_per09", tax_per09) :
                new ObjectParameter("tax_per09", typeof(decimal));
    
            var tax_qtpost09Parameter = tax_qtpost09.HasValue ?
                new ObjectParameter("tax_qtpost09", tax_qtpost09) :
                new ObjectParameter("tax_qtpost09", typeof(decimal));
    
            var tax_fixo09Parameter = tax_fixo09.HasValue ?
                new ObjectParameter("tax_fixo09", tax_fixo09) :
                new ObjectParameter("tax_fixo09", typeof(int));
    
            var tax_per10Parameter = tax_per10.HasValue ?
                new ObjectParameter("tax_per10", tax_per10) :
                new ObjectParameter("tax_per10", typeof(decimal));
    
            var tax_qtpost10Parameter = tax_qtpost10.HasValue ?
                new ObjectParameter("tax_qtpost10", tax_qtpost10) :
                new ObjectParameter("tax_qtpost10", typeof(decimal));
    
            var tax_fixo10Parameter = tax_fixo10.HasValue ?
                new ObjectParameter("tax_fixo10", tax_fixo10) :
                new ObjectParameter("tax_fixo10", typeof(int));
    
            var tax_per11Parameter = tax_per11.HasValue ?
                new ObjectParameter("tax_per11", tax_per11) :
                new ObjectParameter("tax_per11", typeof(decimal));
    
            var tax_qtpost11Parameter = tax_qtpost11.HasValue ?
                new ObjectParameter("tax_qtpost11", tax_qtpost11) :
                new ObjectParameter("tax_qtpost11", typeof(decimal));
    
            var tax_fixo11Parameter = tax_fixo11.HasValue ?
                new ObjectParameter("tax_fixo11", tax_fixo11) :
                new ObjectParameter("tax_fixo11", typeof(int));
    
            var tax_per12Parameter = tax_per12.HasValue ?
                new ObjectParameter("tax_per12", tax_per12) :
                new ObjectParameter("tax_per12", typeof(decimal));

            var tax_qtpost12Parameter = tax_qtpost12.HasValue ?
                new ObjectParameter("tax_qtpost12", tax_qtpost12) :
                new ObjectParameter("tax_qtpost12", typeof(decimal));
    
            var tax_fixo12Parameter = tax_fixo12.HasValue ?
                new ObjectParameter("tax_fixo12", tax_fixo12) :
                new ObjectParameter("tax_fixo12", typeof(int));

            var epo_inicioParameter = epo_inicio.HasValue ?
                new ObjectParameter("epo_inicio", epo_inicio) :
                new ObjectParameter("epo_inicio", typeof(global::System.DateTime));
    
            var epo_terminoParameter = epo_termino.HasValue ?
                new ObjectParameter("epo_termino", epo_termino) :
                new ObjectParameter("epo_termino", typeof(global::System.DateTime));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectNumPeriodosInscricao_Result>("spo_selectNumPeriodosInscricao", dataDividasParameter, insIDParameter, insInicioParameter, insTerminoParameter, insUltDebParameter, ins_nperiodosParameter, ins_npagamParameter, ins_jacancelouParameter, ins_cancelaremParameter, ins_datatransferenciaParameter, ins_tipoParameter, taxTipoParameter, taxUnidMedParameter, nDiasParameter, spoProporcionalIniParameter, spoProporcionalFormaIniParameter, dia1IniParameter, perc1IniParameter, dia2IniParameter, perc2IniParameter, dia3IniParameter, perc3IniParameter, dia4IniParameter, perc4IniParameter, spoProporcionalFimParameter, spoProporcionalFormaFimParameter, dia1FimParameter, perc1FimParameter, dia2FimParameter, perc2FimParameter, dia3FimParameter, perc3FimParameter, dia4FimParameter, perc4FimParameter, ins_japagoParameter, tax_unidmedrenParameter, tax_quantParameter, tax_fixosParameter, tax_per01Parameter, tax_qtpost01Parameter, tax_fixo01Parameter, tax_per02Parameter, tax_qtpost02Parameter, tax_fixo02Parameter, tax_per03Parameter, tax_qtpost03Parameter, tax_fixo03Parameter, tax_per04Parameter, tax_qtpost04Parameter, tax_fixo04Parameter, tax_per05Parameter, tax_qtpost05Parameter, tax_fixo05Parameter, tax_per06Parameter, tax_qtpost06Parameter, tax_fixo06Parameter, tax_per07Parameter, tax_qtpost07Parameter, tax_fixo07Parameter, tax_per08Parameter, tax_qtpost08Parameter, tax_fixo08Parameter, tax_per09Parameter, tax_qtpost09Parameter, tax_fixo09Parameter, tax_per10Parameter, tax_qtpost10Parameter, tax_fixo10Parameter, tax_per11Parameter, tax_qtpost11Parameter, tax_fixo11Parameter, tax_per12Parameter, tax_qtpost12Parameter, tax_fixo12Parameter, epo_inicioParameter, epo_terminoParameter);
        }
    
        public virtual int spo_updateDividasInscricoes(Nullable<global::System.Guid> insID, Nullable<global::System.Guid> taxID, Nullable<global::System.Guid> cprID, Nullable<global::System.Guid> indID, Nullable<global::System.Guid> entID, string anoMes, Nullable<decimal> valorAct, Nullable<bool> recalcular, Nullable<bool> inicializar)
        {
            var insIDParameter = insID.HasValue ?
                new ObjectParameter("InsID", insID) :
                new ObjectParameter("InsID", typeof(global::System.Guid));
    
            var taxIDParameter = taxID.HasValue ?
                new ObjectParameter("TaxID", taxID) :
                new ObjectParameter("TaxID", typeof(global::System.Guid));
    
            var cprIDParameter = cprID.HasValue ?
                new ObjectParameter("CprID", cprID) :
                new ObjectParameter("CprID", typeof(global::System.Guid));
    
            var indIDParameter = indID.HasValue ?
                new ObjectParameter("IndID", indID) :
                new ObjectParameter("IndID", typeof(global::System.Guid));
    
            var entIDParameter = entID.HasValue ?
                new ObjectParameter("EntID", entID) :
                new ObjectParameter("EntID", typeof(global::System.Guid));

            var anoMesParameter = anoMes != null ?
                new ObjectParameter("AnoMes", anoMes) :
                new ObjectParameter("AnoMes", typeof(string));
    
            var valorActParameter = valorAct.HasValue ?
                new ObjectParameter("ValorAct", valorAct) :
                new ObjectParameter("ValorAct", typeof(decimal));
    
            var recalcularParameter = recalcular.HasValue ?
                new ObjectParameter("Recalcular", recalcular) :
                new ObjectParameter("Recalcular", typeof(bool));
    
            var inicializarParameter = inicializar.HasValue ?
                new ObjectParameter("Inicializar", inicializar) :
                new ObjectParameter("Inicializar", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateDividasInscricoes", insIDParameter, taxIDParameter, cprIDParameter, indIDParameter, entIDParameter, anoMesParameter, valorActParameter, recalcularParameter, inicializarParameter);
        }
    }
}
