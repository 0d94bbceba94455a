/*
 * Two stored procedures are exposed here as typed methods on an Entity Framework DbContext. Each
 * method wraps every argument in an ObjectParameter, then runs the procedure through the
 * underlying ObjectContext and returns its rows as typed result objects. A null argument still
 * produces a parameter, typed but with no value, so the procedure receives NULL for it. The
 * methods share no state beyond the context itself, and neither call depends on the other being
 * made first.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Returns the rows of the procedure spo_selectHorarioFuncionamento mapped onto
        /// spo_selectHorarioFuncionamento_Result. Any argument may be null, and whatever the
        /// procedure does with a NULL filter decides the rows returned. The ObjectResult can be
        /// enumerated only once, so callers that need the rows twice should copy them into a list.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectHorarioFuncionamento_Result> spo_selectHorarioFuncionamento(string tIPO, Nullable<System.Guid> rEC_ID, string cEN_ID, Nullable<System.Guid> tAX_ID, Nullable<System.Guid> pRO_ID, Nullable<System.Guid> hOM_ID, Nullable<System.Guid> cPR_ID, Nullable<System.DateTime> dATA)
        {
            // When an argument is null, the constructor that takes a CLR type is used. It still
            // declares the parameter with its type, so the procedure gets an explicit NULL rather
            // than a missing argument.
            var tIPOParameter = tIPO != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TIPO", tIPO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TIPO", typeof(string));

            // Nullable value types are tested with HasValue. A present Guid or DateTime is passed
            // as its value, and an absent one becomes a typed NULL parameter, the same as the
            // string cases.
            var rEC_IDParameter = rEC_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("REC_ID", rEC_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("REC_ID", typeof(System.Guid));

            var cEN_IDParameter = cEN_ID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", cEN_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", typeof(string));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", tAX_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", typeof(System.Guid));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var hOM_IDParameter = hOM_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", hOM_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", typeof(System.Guid));

            var cPR_IDParameter = cPR_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CPR_ID", cPR_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CPR_ID", typeof(System.Guid));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            // The function name and each ObjectParameter name must match the function import in
            // the model. A rename on either side makes the call fail at run time, not at compile
            // time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectHorarioFuncionamento_Result>("spo_selectHorarioFuncionamento", tIPOParameter, rEC_IDParameter, cEN_IDParameter, tAX_IDParameter, pRO_IDParameter, hOM_IDParameter, cPR_IDParameter, dATAParameter);
        }

        /// <summary>
        /// Runs spo_selectUserCentrosTipoProjetoTaxas and yields
        /// spo_selectUserCentrosTipoProjetoTaxas_Result rows, building its eight parameters the
        /// same way as the method above. As with that method, the ObjectResult can be enumerated
        /// only once.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectUserCentrosTipoProjetoTaxas_Result> spo_selectUserCentrosTipoProjetoTaxas(Nullable<System.Guid> iDUSER, string cEN_IDs, Nullable<System.Guid> pRO_ID, string pRO_TIPOs, string pRO_TIPOPROs, Nullable<System.DateTime> dATA, Nullable<System.Guid> tAX_ID, Nullable<bool> iNACTIVOS)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", iDUSER) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", typeof(System.Guid));

            // cEN_IDs, pRO_TIPOs and pRO_TIPOPROs are each sent to the procedure as a single
            // string, unchanged. Any splitting of these values happens on the database side.
            var cEN_IDsParameter = cEN_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", cEN_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var pRO_TIPOsParameter = pRO_TIPOs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_TIPOs", pRO_TIPOs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_TIPOs", typeof(string));

            var pRO_TIPOPROsParameter = pRO_TIPOPROs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_TIPOPROs", pRO_TIPOPROs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_TIPOPROs", typeof(string));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", tAX_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", typeof(System.Guid));

            // A null iNACTIVOS is sent as a typed NULL bool rather than as false. The procedure
            // can therefore tell the two cases apart.
            var iNACTIVOSParameter = iNACTIVOS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INACTIVOS", iNACTIVOS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INACTIVOS", typeof(bool));

            // The parameters are passed to ExecuteFunction in the order the method declares them.
            // Their names, not their positions, are what must agree with the function import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectUserCentrosTipoProjetoTaxas_Result>("spo_selectUserCentrosTipoProjetoTaxas", iDUSERParameter, cEN_IDsParameter, pRO_IDParameter, pRO_TIPOsParameter, pRO_TIPOPROsParameter, dATAParameter, tAX_IDParameter, iNACTIVOSParameter);
        }
    }
}
