/*
 * Exposes three database stored procedures as typed methods on ESDataModel. Each method turns its
 * arguments into named ObjectParameter values and passes them to the underlying ObjectContext
 * through ExecuteFunction. Two of the methods map the returned rows to generated result types, and
 * the third runs its procedure without mapping rows. No state is kept between calls beyond the
 * context itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {

        /// <summary>
        /// List All Horários for individuo by datas
        /// </summary>
        /// <param name="cEN_ID">Centro</param>
        /// <param name="iND_ID">Individuo</param>
        /// <param name="dATA">Data</param>
        /// <param name="dIA_TODO">Todos</param>
        /// <param name="sELFSERVICE">Self service option</param>
        /// <param name="oNLINE">Online</param>
        public virtual ObjectResult<spo_selectIndividuoHorariosCheckin_Result> spo_selectIndividuoHorariosCheckin(string cEN_ID, Nullable<System.Guid> iND_ID, Nullable<System.DateTime> dATA, Nullable<bool> dIA_TODO, Nullable<bool> sELFSERVICE, Nullable<short> oNLINE)
        {
            // A null argument still yields a parameter, built from the type alone, so it carries
            // no value and the database receives NULL; the call always supplies the full fixed
            // parameter list.
            ObjectParameter cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            // Nullable arguments follow the same HasValue rule, so passing iND_ID = null sends a
            // Guid-typed NULL for IND_ID rather than leaving the parameter out.
            ObjectParameter iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));

            ObjectParameter dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));

            ObjectParameter dIA_TODOParameter = dIA_TODO.HasValue ?
                new ObjectParameter("DIA_TODO", dIA_TODO) :
                new ObjectParameter("DIA_TODO", typeof(bool));

            ObjectParameter sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new ObjectParameter("SELFSERVICE", typeof(bool));

            ObjectParameter oNLINEParameter = oNLINE.HasValue ?
                new ObjectParameter("ONLINE", oNLINE) :
                new ObjectParameter("ONLINE", typeof(short));

            // The names given to the parameters above must match the procedure's parameter names.
            // The returned ObjectResult reads rows as it is enumerated and can be enumerated only
            // once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoHorariosCheckin_Result>("spo_selectIndividuoHorariosCheckin", cEN_IDParameter, iND_IDParameter, dATAParameter, dIA_TODOParameter, sELFSERVICEParameter, oNLINEParameter);
        }

        /// <summary>
        /// Calls spo_selectAulasGrupo with CEN_ID, DATA, PRO_ID, HOM_ID and the MAPA_DE_AULAS flag,
        /// and maps each returned row to spo_selectAulasGrupo_Result; any argument left null is
        /// sent as a typed NULL.
        /// </summary>
        public virtual ObjectResult<spo_selectAulasGrupo_Result> spo_selectAulasGrupo(string cEN_ID, Nullable<System.DateTime> dATA, Nullable<System.Guid> pRO_ID, Nullable<System.Guid> hOM_ID, Nullable<bool> mAPA_DE_AULAS)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(System.Guid));

            var hOM_IDParameter = hOM_ID.HasValue ?
                new ObjectParameter("HOM_ID", hOM_ID) :
                new ObjectParameter("HOM_ID", typeof(System.Guid));

            var mAPA_DE_AULASParameter = mAPA_DE_AULAS.HasValue ?
                new ObjectParameter("MAPA_DE_AULAS", mAPA_DE_AULAS) :
                new ObjectParameter("MAPA_DE_AULAS", typeof(bool));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectAulasGrupo_Result>("spo_selectAulasGrupo", cEN_IDParameter, dATAParameter, pRO_IDParameter, hOM_IDParameter, mAPA_DE_AULASParameter);
        }


        /// <summary>
        /// Passes hOM_IDs unchanged as one string parameter to spo_UpdateVagas, or a string-typed
        /// NULL when it is null.
        /// </summary>
        public virtual int spo_UpdateVagas(string hOM_IDs)
        {
            var hOM_IDsParameter = hOM_IDs != null ?
                new ObjectParameter("HOM_IDs", hOM_IDs) :
                new ObjectParameter("HOM_IDs", typeof(string));

            // The non-generic ExecuteFunction maps no rows and returns the number of rows
            // affected, as reported by the database.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_UpdateVagas", hOM_IDsParameter);
        }

    }
}
