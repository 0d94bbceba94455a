/*
 * Fetches operating hours for one kind of schedule owner (place, center, fee, master schedule,
 * project or closure) through the spo_selectHorarioFuncionamento stored procedure.
 * GetCenterRecsHorFunc turns the requested TiposHorario into a one-letter code, but only when the
 * identifier that kind needs is present. It then queries with its own short-lived context and
 * sorts the rows in memory. Without a usable type and identifier it returns null rather than an
 * empty list.
 */
using ESPORT.BLL;
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    public class HorariosFuncionamento
    {
        /// <summary>
        /// The value chosen here decides which identifier GetCenterRecsHorFunc checks and which
        /// letter code it sends.
        /// </summary>
        public enum TiposHorario
        {
            Recinto = 0,
            Centro = 1,
            Taxa_HLTL = 2,
            HorarioMaster = 3,
            Projecto = 4,
            Encerramento = 5
        };

        //Obter os horários de funcionamento da Taxa, Recinto, Centro, Profissional, ...
        public static List<spo_selectHorarioFuncionamento_Result> GetCenterRecsHorFunc(TiposHorario? Tipo, Guid? IDRecinto, string IDCentro, Guid? IDProfissional, Guid? IDTaxa, Guid? HomID, Guid? IDCentroProjecto, DateTime? Data)
        {
            try
            {
                string TipoStr = null;
                List<spo_selectHorarioFuncionamento_Result> listHorarios = null;

                // A null Tipo skips the switch and leaves TipoStr null, so the method returns null
                // without querying.
                if (Tipo != null)
                {
                    // Each case sets its code only when its own identifier is non-empty; for
                    // example, Centro with IDCentro "  " yields no code. Encerramento also checks
                    // IDCentro, so it differs from Centro only by sending "E" instead of "C".
                    switch (Tipo)
                    {
                        case TiposHorario.Recinto:
                            if (IDRecinto != null && IDRecinto != Guid.Empty)
                                TipoStr = "R";
                            break;
                        case TiposHorario.Centro:
                            if (!String.IsNullOrWhiteSpace(IDCentro))
                            TipoStr = "C";
                            break;
                        case TiposHorario.Encerramento:
                            if (!String.IsNullOrWhiteSpace(IDCentro))
                                TipoStr = "E";
                            break;
                        case TiposHorario.Projecto:
                            if (IDCentroProjecto != null && IDCentroProjecto != Guid.Empty)
                                TipoStr = "J";
                            break;
                        case TiposHorario.Taxa_HLTL:
                            if (IDTaxa != null && IDTaxa != Guid.Empty)
                                TipoStr = "T";
                            break;
                        case TiposHorario.HorarioMaster:
                            if (HomID != null && HomID != Guid.Empty)
                                TipoStr = "H";
                            break;
                    }
                }

                // The database is queried only when a code was chosen.
                if (!String.IsNullOrWhiteSpace(TipoStr))
                {
                    using (ESDataModel db = ESPORT.DataModel.EFLoader.LoadInstance())
                    {
                        // The command timeout is raised to the largest int so a slow procedure
                        // call is not cut off by the default limit.
                        db.Database.CommandTimeout = int.MaxValue;
                        // Every identifier and Data are passed whatever type was chosen. ToList
                        // reads all rows before the context is disposed.
                        listHorarios = db.spo_selectHorarioFuncionamento(TipoStr, IDRecinto, IDCentro, IDTaxa, IDProfissional, HomID, IDCentroProjecto, Data).ToList();

                        // Rows with the latest master-schedule end come first, then the latest
                        // start. Within those, rows go by weekday and start hour ascending, then
                        // by newest detail end and start dates.
                        listHorarios = listHorarios.OrderByDescending(h => h.hom_termino).ThenByDescending(h => h.hom_inicio).
                            ThenBy(h => h.hod_diasemana).ThenBy(h => h.hod_horaini).
                            ThenByDescending(h => h.hod_datafim).ThenByDescending(h => h.hod_dataini).ToList();
                    }
                }
                // This is null when no code was chosen.
                return listHorarios;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
