/*
 * Splits an enrollment suspension into periods and spreads its amount across them. The period
 * count comes from the suspension type. The number of periods to process is the lesser of the
 * months left before the inscription ends and the type's period limit, never below one. Each loop
 * pass sets a period end date and a per-period amount, and the last pass takes the remainder so
 * the amounts add up to the suspension value.
 */
using ESPORT.Attributes;
using ESPORT.BLLv3.Integration;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Shared.Integration;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Printing.EPrint.Interfaces;
using Shared.SSO.SSOInterfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Transactions;
using ESPORT.Data;
using System.Data.Entity.Core.Objects;
using ESPORT.BLL;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        #region SetSuspensionEnrollment
        /// <summary>
        /// nPeriods is passed by ref and stays unchanged when the type is neither A nor O, or when
        /// type A has another indication; the method returns true on every path.
        /// </summary>
        private static bool SetSuspensionEnrollment(ESDataModel db, EnrollementData data, spoinscricoes inscription, spotsuspensoes suspension, sposuspensoes newSuspension, ref int nPeriods, bool automaticProcess = false)
        {
            #region Calculate Number of Periods
            if (suspension.tsus_tipo == "A")
            {
                if (suspension.tsus_indicacao == "M")
                {
                    nPeriods = 1;
                }
                else if (suspension.tsus_indicacao == "P")
                {
                    // Counts days inclusively: from the 1st to the 10th gives 9 days plus 1, so
                    // 10; a null on either date makes .Value throw.
                    nPeriods = (int)(newSuspension.sus_adata - newSuspension.sus_dadata).Value.TotalDays + 1;
                }
            }
            else if (suspension.tsus_tipo == "O")
            {
                nPeriods = 1;
            }

            short? nmonthsinscriptionterm = (short)DateUtilities.DifInMonths(newSuspension.sus_dadata, inscription.ins_termino ?? Constants.MAX_DATE);

            short? periodsToProcess;
            // A null tsus_nperiodos makes this lifted comparison false, so the null is copied and
            // then raised to 1 below.
            if (nmonthsinscriptionterm < suspension.tsus_nperiodos)
                periodsToProcess = nmonthsinscriptionterm;
            else
                periodsToProcess = suspension.tsus_nperiodos;

            //Se nperiodos for 0 ou null colocar a 1 
            if (periodsToProcess == null || periodsToProcess < 1)
                periodsToProcess = 1;
            #endregion

            #region Calculate amount

            //Calcular valor unitário da suspensão
            decimal? amountSusp = newSuspension.sus_valorsusp / periodsToProcess;
            // A null suspension value gives a per-period amount of zero.
            decimal amountToPay = amountSusp ?? decimal.Zero;
            decimal totalAmount = 0;

            //Set initial dates
            DateTime? startDateSusp = newSuspension.sus_dadata;
            DateTime? endDateSusp = null;

            while (periodsToProcess > 0)
            {
                #region Estabelecer data de fim da prestação

                // Date- or declaration-based taxes end each period at the suspension end date;
                // others end at the close of the current start month.
                if (inscription.spotaxas.tax_unidmed == Tax_UnidMed.data.ToString() || inscription.spotaxas.tax_unidmed == Tax_UnidMed.declarac.ToString())
                {
                    endDateSusp = newSuspension.sus_adata;                 
                }
                else
                {
                    endDateSusp = Shared.Utils.Utilities.DateUtilities.LastDayOfMonth(0, startDateSusp.Value);
                }
                
                //Verificar período de suspensão
                if (endDateSusp > inscription.ins_termino)
                    endDateSusp = inscription.ins_termino;
                #endregion

                // The last period takes the remainder: 100 over 3 periods gives two of 33.333… and
                // then 100 minus 66.666…, so the total equals sus_valorsusp exactly.
                if (periodsToProcess == 1)
                    amountToPay = newSuspension.sus_valorsusp.GetValueOrDefault() - totalAmount;

                totalAmount += amountToPay;

                //Avançar para o mês seguinte
                startDateSusp = Shared.Utils.Utilities.DateUtilities.FirstDayOfMonth(1, startDateSusp.Value);
                periodsToProcess--;
            }
            #endregion

            return true;
        }
        #endregion

    }
}
