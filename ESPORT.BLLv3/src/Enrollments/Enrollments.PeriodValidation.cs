/*
 * Decides whether a fee's dates allow an enrollment or a renewal today or on a chosen start date,
 * either by season (Epoca) or directly from the fee and enrollment dates. IsRenewPeriodValid
 * checks a renewal against today; it may swap the fee for its renewal target, and it reads the
 * next season from the manager's db context. IsValidTaxDates is static and uses only the season
 * list it is given. It builds up to two allowed date windows, moves their starts past the end of
 * an existing enrollment, clamps them to the fee period, and accepts insInicio if it falls in
 * either window. In both methods, a nonzero fee tolerance overrides the season's own day counts,
 * and a zero or null tolerance falls back to them.
 */
using System;
using System.Linq;

namespace ESPORT.BLLv3.Enrollments
{
    using Enums = ESPORT.Enums;
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Indica se o período de renovação da inscrição é válido de acordo com as datas da inscrição (ins_inicio, ins_termino) e as datas das taxas (epocas)
        /// </summary>
        /// <param name="tax">Taxa escolhida</param>
        /// <param name="ins">Inscrição</param>
        public bool IsRenewPeriodValid(DataModel.spotaxas tax, DataModel.spoinscricoes ins)
        {
            // Either argument being null gives false. ins_termino must have a value on every path
            // below, because .Value throws InvalidOperationException when it is null.
            if (ins != null && tax != null)
            {
                bool isValid = false;
                DateTime today = DateTime.Today;
                
                // A fee that renews into a different fee is checked against the target fee's
                // rules. If the target id is not found, the period is not valid.
                if (tax.tax_renovapara != null && tax.tax_renovapara != tax.tax_id)
                {
                    Guid _id = tax.tax_renovapara.Value;
                    // Later checks use the target fee's tolerances and period, not the fee that
                    // was passed in.
                    tax = db.spotaxas.FirstOrDefault(c => c.tax_id == _id);
                    if (tax == null)
                        return false;
                }
                
                if (tax.tax_unidmedren == Enums.Tax_UnidMedRen.Epoca.ToString())
                {
                    string epoEspecial = tax.tax_epoespecial;
                    DateTime _fim = ins.ins_termino.Value;
                    // This picks the earliest season of the same special kind that starts after
                    // the enrollment ends, which is the season being renewed into.
                    DataModel.spoepocas epoca =
                        db.spoepocas
                        .Where(c => c.epo_especial == epoEspecial && c.epo_inicio > _fim)
                        .OrderBy(c => c.epo_inicio)
                        .FirstOrDefault();
                    // The window opens at epo_inicio minus the fee tolerance, or minus
                    // epo_diasantren when the tolerance is zero. For example, epo_inicio = 1 Sep
                    // and epo_diasantren = 30 give 2 Aug. It closes at epo_termino when both
                    // post-tolerances are zero, otherwise at epo_inicio plus whichever one
                    // applies. The season must also overlap the fee period.
                    if (epoca != null
                        && (epoca.epo_inicio.AddDays(-(tax.tax_tolantren.GetValueOrDefault(0) == 0 ? epoca.epo_diasantren.GetValueOrDefault(0) : tax.tax_tolantren.GetValueOrDefault(0))) <= today
                        && (tax.tax_tolpostren.GetValueOrDefault(0) == 0 && epoca.epo_diaspostren.GetValueOrDefault(0) == 0 ? epoca.epo_termino.Value : epoca.epo_inicio.AddDays(tax.tax_tolpostren.GetValueOrDefault(0) == 0 ? epoca.epo_diaspostren.GetValueOrDefault(0) : tax.tax_tolpostren.GetValueOrDefault(0))) >= today)
                        && (epoca.epo_inicio <= tax.tax_termino && epoca.epo_termino >= tax.tax_inicio))
                        isValid = true;
                    else
                        isValid = false;
                }
                else
                {
                    // With no pre-tolerance the window opens on the enrollment's end date;
                    // otherwise it opens tax_tolantren days before ins_inicio.
                    DateTime inicioJanela = tax.tax_tolantren.GetValueOrDefault(0) == 0 ? ins.ins_termino.Value : ins.ins_inicio.Value.AddDays(-tax.tax_tolantren.GetValueOrDefault(0));

                    // Today must lie between the window start and ins_termino + tax_tolpostren.
                    // The day after ins_termino must also fall within [tax_inicio, tax_termino),
                    // and the upper bound is strict.
                    bool restriccaoTaxa = (inicioJanela <= today && (ins.ins_termino.Value.AddDays(tax.tax_tolpostren.GetValueOrDefault(0)) >= today) &&
                      ((ins.ins_termino.Value.AddDays(1) < tax.tax_termino) && (ins.ins_termino.Value.AddDays(1) >= tax.tax_inicio)));

                    isValid = restriccaoTaxa;
                }

                return isValid;
            }

            return false;
        }


        /// <summary>
        /// Verifica se as datas escolhidas são válidas
        /// </summary>
        /// <param name="tax">tax escolhida</param>
        /// <param name="ins">ins escolhida, null nas inscrições</param>
        /// <param name="insInicio">data de início pretendida na renovação, data inicio da inscrição na inscrição</param>
        /// <param name="epocas">Epocas desportivas da modalidade do clube</param>
        /// <param name="errMsg">Erro a transmitir</param>
        /// <param name="renovacao">indica se se trata de uma renovação</param>
        /// <returns>Valor booleano</returns>
        private static bool IsValidTaxDates(ESPORT.DataModel.spo_selectInscreverTaxa_Result tax, ESPORT.DataModel.spoinscricoes ins, DateTime insInicio, System.Collections.Generic.List<DataModel.spoepocas> epocas, ref string errMsg, bool renovacao = false)
        {
            DataModel.spoepocas _epoActual, _epoAnterior;
            // The second window, [_calcUltimoDiaPostAnterior, _calcUltimoDiaPostActual], keeps
            // both ends at 1 Jan 1970 unless a branch sets them. Once the start is raised to a
            // later TAX_INICIO, that window is empty.
            DateTime _calcUltimoDiaPostAnterior = new DateTime(1970, 1, 1), _calcUltimoDiaAnt = _calcUltimoDiaPostAnterior, _calcUltimoDiaPostActual = _calcUltimoDiaPostAnterior, _calcPrimeiroDiaAnt = _calcUltimoDiaPostAnterior;
            // For this fee type with both flags true, the date rules below do not apply. If an
            // enrollment exists and has not ended before insInicio, the result is valid only when
            // that enrollment starts after insInicio; otherwise the result is true.
            if (tax.TAX_TIPO.ToLower() == Convert.ToString(ESPORT.Enums.Tax_Tipo.PRIMEIROSSOCIOS).ToLower() && tax.TAX_SEGURO == true && tax.TAX_OBRIGATORIA == true)
            {
                if (ins != null && !(ins.ins_termino != null && ins.ins_termino < insInicio))
                    return ins.ins_inicio != null && ins.ins_inicio > insInicio;
                else
                    return true;
            }

            // Only the Epoca branch falls back to season day counts when these tolerances are zero
            // or null.
            int? tolerAnterior = renovacao ? tax.TAX_TOLANTREN : tax.TAX_TOLANT;              //tolerancia anterior é false na inscrição e true na renovação
            int? tolerPosterior = renovacao ? tax.TAX_TOLPOSTREN : tax.TAX_TOLPOST;           //tolerancia posterior é false na inscrição e true na renovação

            if (!string.IsNullOrWhiteSpace(tax.TAX_UNIDMEDREN) && tax.TAX_UNIDMEDREN == Convert.ToString(ESPORT.Enums.Tax_UnidMedRen.Epoca))
            {
                // Gets the earliest season of the fee's special kind that has not yet ended.
                _epoActual = epocas
                    .Where(c => c.epo_especial == tax.TAX_EPOESPECIAL && (c.epo_termino != null && c.epo_termino > DateTime.Today))
                    .OrderBy(c => c.epo_inicio)
                    .FirstOrDefault();

                // Despite its name, this is the earliest season that starts after the current one
                // ends, or after today if there is no current season.
                _epoAnterior = epocas
                    .Where(c => c.epo_especial == tax.TAX_EPOESPECIAL && (c.epo_inicio > (_epoActual != null ? _epoActual.epo_termino : DateTime.Today)))
                    .OrderBy(c => c.epo_inicio)
                    .FirstOrDefault();

                if (_epoActual == null)
                {
                    return false;
                }
                else if (_epoAnterior == null)
                {
                    // The last allowed day is epo_termino when the relevant post-day count is
                    // zero; otherwise it is epo_inicio plus that count. A nonzero fee tolerance
                    // replaces the count. With no later season to fall back on, a last day before
                    // the reference date means failure.
                    DateTime _calcUltimoDiaActual =
                        tolerPosterior.GetValueOrDefault(0) == 0 ? (!renovacao ? _epoActual.epo_diaspostinsc.GetValueOrDefault(0) == 0 ? _epoActual.epo_termino.Value : _epoActual.epo_inicio.AddDays(_epoActual.epo_diaspostinsc.GetValueOrDefault(0)) :
                        (_epoActual.epo_diaspostren.GetValueOrDefault(0) == 0 ? _epoActual.epo_termino.Value : _epoActual.epo_inicio.AddDays(_epoActual.epo_diaspostren.GetValueOrDefault(0))))
                            : _epoActual.epo_inicio.AddDays(tolerPosterior.GetValueOrDefault(0));
                    // The reference date is the later of today and TAX_INICIO. A null TAX_INICIO
                    // makes the comparison false, so today is used.
                    if (_calcUltimoDiaActual < (DateTime.Today < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : DateTime.Today))
                        return false;
                }

                DateTime insTermino =
                    tolerPosterior.GetValueOrDefault(0) == 0 ? (!renovacao ? _epoActual.epo_diaspostinsc.GetValueOrDefault(0) == 0 ? _epoActual.epo_termino.Value : _epoActual.epo_inicio.AddDays(_epoActual.epo_diaspostinsc.GetValueOrDefault(0)) :
                    (_epoActual.epo_diaspostren.GetValueOrDefault(0) == 0 ? _epoActual.epo_termino.Value : _epoActual.epo_inicio.AddDays(_epoActual.epo_diaspostren.GetValueOrDefault(0))))
                        : _epoActual.epo_inicio.AddDays(tolerPosterior.GetValueOrDefault(0));

                // The current season's window is too short if it ends before the reference date,
                // or before the existing enrollment's effective end. That end is the day before
                // ins_cancelarem when the enrollment was cancelled, otherwise ins_termino.
                if (insTermino < (DateTime.Today < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : DateTime.Today)
                    || (ins != null && insTermino < (ins.ins_jacancelou == true && ins.ins_cancelarem != null ? ins.ins_cancelarem.Value.AddDays(-1) : ins.ins_termino)))
                {
                    if (_epoAnterior == null)
                        return false;

                    // This part of the current season is kept as the second window only when it
                    // still reaches past the reference date.
                    if (insTermino > (DateTime.Today < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : DateTime.Today))
                    {
                        _calcUltimoDiaPostAnterior = _epoActual.epo_inicio;
                        _calcUltimoDiaPostActual = insTermino > _epoActual.epo_termino ? _epoActual.epo_termino.Value : insTermino;
                    }

                    // The main window then moves to the following season, from its start to its
                    // last allowed day, capped at its end.
                    _calcPrimeiroDiaAnt = _epoAnterior.epo_inicio;
                    _calcUltimoDiaAnt = tolerPosterior.GetValueOrDefault(0) == 0 ?
                        (!renovacao ? _epoAnterior.epo_diaspostinsc.GetValueOrDefault(0) == 0 ? _epoAnterior.epo_termino.Value : _epoAnterior.epo_inicio.AddDays(_epoAnterior.epo_diaspostinsc.GetValueOrDefault(0))
                        : (_epoAnterior.epo_diaspostren.GetValueOrDefault(0) == 0 ? _epoAnterior.epo_termino.Value : _epoAnterior.epo_inicio.AddDays(_epoAnterior.epo_diaspostren.GetValueOrDefault(0))))
                        : _epoAnterior.epo_inicio.AddDays(tolerPosterior.GetValueOrDefault(0));

                    if (_calcUltimoDiaAnt > _epoAnterior.epo_termino)
                        _calcUltimoDiaAnt = _epoAnterior.epo_termino.Value;
                }
                else
                {
                    // The current season stays usable, so its remaining part becomes the main
                    // window.
                    _calcPrimeiroDiaAnt = _epoActual.epo_inicio;
                    _calcUltimoDiaAnt = insTermino > _epoActual.epo_termino ? _epoActual.epo_termino.Value : insTermino;

                    if (_epoAnterior != null)
                    {
                        // The following season opens early by the pre-tolerance, or by
                        // epo_diasantinsc or epo_diasantren when the tolerance is zero. If it has
                        // already opened relative to the reference date, it is added as the second
                        // window.
                        DateTime inicioRenovacaoAnterior = tolerAnterior.GetValueOrDefault(0) == 0
                            ? _epoAnterior.epo_inicio.AddDays(-(!renovacao ? _epoAnterior.epo_diasantinsc.GetValueOrDefault(0) : _epoAnterior.epo_diasantren.GetValueOrDefault(0)))
                            : _epoAnterior.epo_inicio.AddDays(-tolerAnterior.GetValueOrDefault(0));

                        if (inicioRenovacaoAnterior < (DateTime.Today < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : DateTime.Today))
                        {
                            _calcUltimoDiaPostAnterior = _epoAnterior.epo_inicio;
                            _calcUltimoDiaPostActual = tolerPosterior.GetValueOrDefault(0) == 0 ?
                                (!renovacao ? _epoAnterior.epo_diaspostinsc.GetValueOrDefault(0) == 0 ? _epoAnterior.epo_termino.Value : _epoAnterior.epo_inicio.AddDays(_epoAnterior.epo_diaspostinsc.GetValueOrDefault(0))
                                : (_epoAnterior.epo_diaspostren.GetValueOrDefault(0) == 0 ? _epoAnterior.epo_termino.Value : _epoAnterior.epo_inicio.AddDays(_epoAnterior.epo_diaspostren.GetValueOrDefault(0))))
                                : _epoAnterior.epo_inicio.AddDays(tolerPosterior.GetValueOrDefault(0));

                            if (_calcUltimoDiaPostActual > _epoAnterior.epo_termino.Value)
                                _calcUltimoDiaPostActual = _epoAnterior.epo_termino.Value;
                        }
                    }
                }
            }
            else
            {
                if (renovacao)
                {
                    // For a renewal, the window opens at ins_inicio, or tolerAnterior days before
                    // ins_termino when that tolerance is set. It ends tolerPosterior days after
                    // ins_termino. With no enrollment, the fee's own dates are used instead.
                    _calcPrimeiroDiaAnt = ins == null ? tax.TAX_INICIO.Value : (tolerAnterior.GetValueOrDefault(0) == 0 ? ins.ins_inicio.Value : ins.ins_termino.Value.AddDays(-tolerAnterior.GetValueOrDefault(0)));
                    _calcUltimoDiaAnt = ins == null ?
                        (tolerPosterior.GetValueOrDefault(0) == 0 ? tax.TAX_TERMINO.Value : tax.TAX_INICIO.Value.AddDays(tolerPosterior.GetValueOrDefault(0)))
                        : (ins.ins_termino.Value.AddDays(tolerPosterior.GetValueOrDefault(0)));
                }
                else
                {
                    // A new enrollment may start from TAX_INICIO up to TAX_TERMINO, or up to
                    // TAX_INICIO + tolerPosterior when that tolerance is set.
                    _calcPrimeiroDiaAnt = tax.TAX_INICIO.Value;
                    _calcUltimoDiaAnt = tolerPosterior.GetValueOrDefault(0) == 0 ? tax.TAX_TERMINO.Value : tax.TAX_INICIO.Value.AddDays(tolerPosterior.GetValueOrDefault(0));
                }
            }

            // For any fee unit other than "QU", which is compared ignoring case, a new period must
            // not overlap the existing enrollment. Any window start before its effective end moves
            // to the following day.
            if (ins != null && !"QU".Equals(tax.TAX_UNIDUT, StringComparison.InvariantCultureIgnoreCase))
            {
                _calcPrimeiroDiaAnt = _calcPrimeiroDiaAnt < (ins.ins_jacancelou == true && ins.ins_cancelarem != null ? ins.ins_cancelarem.Value.AddDays(-1) : ins.ins_termino.Value) ?
                    (ins.ins_jacancelou == true && ins.ins_cancelarem != null ? ins.ins_cancelarem.Value.AddDays(-1) : ins.ins_termino).Value.AddDays(1) : _calcPrimeiroDiaAnt;
                _calcUltimoDiaPostAnterior = _calcUltimoDiaPostAnterior < (ins.ins_jacancelou == true && ins.ins_cancelarem != null ? ins.ins_cancelarem.Value.AddDays(-1) : ins.ins_termino) ?
                    (ins.ins_jacancelou == true && ins.ins_cancelarem != null ? ins.ins_cancelarem.Value.AddDays(-1) : ins.ins_termino).Value.AddDays(1) : _calcUltimoDiaPostAnterior;
            }

            //Voltar a colocar os corrigidos na data da taxa
            _calcPrimeiroDiaAnt = _calcPrimeiroDiaAnt < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : _calcPrimeiroDiaAnt;
            // Both windows are clamped into [TAX_INICIO, TAX_TERMINO]. A null fee date makes the
            // comparison false, so the value is left as it is.
            _calcUltimoDiaAnt = _calcUltimoDiaAnt > tax.TAX_TERMINO ? (DateTime)tax.TAX_TERMINO : _calcUltimoDiaAnt;

            _calcUltimoDiaPostAnterior = _calcUltimoDiaPostAnterior < tax.TAX_INICIO ? (DateTime)tax.TAX_INICIO : _calcUltimoDiaPostAnterior;
            _calcUltimoDiaPostActual = _calcUltimoDiaPostActual > tax.TAX_TERMINO ? (DateTime)tax.TAX_TERMINO : _calcUltimoDiaPostActual;

            // The start date is accepted if it lies in either window, with both ends of each
            // window included.
            return (_calcPrimeiroDiaAnt <= insInicio
                   && insInicio <= _calcUltimoDiaAnt)
                   || (_calcUltimoDiaPostAnterior <= insInicio
                   && insInicio <= _calcUltimoDiaPostActual);
        }
    }
}
