/*
 * Applies family-agreement discounts to a person's enrollments. It first finds today's active
 * agreement pairs that include the person, either as head or as member. It then selects that
 * family's current enrollments whose fee allows a family discount. Each of those enrollments gets
 * a discount code and percentage picked by the rank of its pair, and the changes are saved. Both
 * queries are deferred and only run inside the loops, so the edits land on tracked entities before
 * SaveChanges.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using ESPORT.Enums;
using System.Data.Entity;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {

        /// <summary>
        /// Returns true both when family discounts are off and after a successful save; any
        /// exception propagates, so false is never returned.
        /// </summary>
        private static bool EnrollementFamilyAgreement(ESDataModel db, Guid indId)
        {
            try
            {
                if (!Config.Preferences.CompanyFamilyDiscounts)
                    return true;

                var date = DateTime.Today;
                // Keeps only pairs with status set and a start-to-end range containing today;
                // grouping collapses repeated rows of the same head/member pair, and ordering by
                // earliest start, then earliest modification, fixes each pair's rank.
                var tblFamily = db.spoacordofamiliar.AsNoTracking().Where(p => (p.afa_indid_familiar == indId || p.afa_indid_cabcasal == indId) && (p.afa_status ?? false) && p.afa_inicio <= date && p.afa_termino >= date).GroupBy(p => new
                {
                    p.afa_indid_cabcasal,
                    p.afa_indid_familiar
                }).OrderBy(g => g.Min(p => p.afa_inicio)).ThenBy(g => g.Min(p => p.afa_dtmodified)).Select(g => new
                {
                    g.Key.afa_indid_cabcasal,
                    g.Key.afa_indid_familiar
                });

                // Candidates are the head of the first-ranked pair plus every pair's member; an
                // enrollment is current when started, with null type, and not past its cancel date
                // if cancelled or its end date otherwise, a missing date counting as MAX_DATE.
                // This query is not AsNoTracking, so the loop's edits are persisted.
                var tblAccountress = db.spoinscricoes.Where(p => (tblFamily.Select(q => q.afa_indid_cabcasal).Take(1).Contains(p.ins_indid) || tblFamily.Select(q => q.afa_indid_familiar).Contains(p.ins_indid))
                                                                            && (p.ins_status ?? false) && (p.ins_tipo == null) && p.ins_inicio <= date
                                                                            && (((p.ins_jacancelou ?? false) && ((p.ins_cancelarem ?? Constants.MAX_DATE) >= date))
                                                                            || (!(p.ins_jacancelou ?? false) && ((p.ins_termino ?? Constants.MAX_DATE) >= date)))
                                                                            && (p.spotaxas.tax_descfam ?? false));

                // Rank of the current pair; it advances once per pair, not per enrollment.
                short cnt = 0;

                // vai procurar para cada membro da família uma inscrição que seja elegível para o desconto
                foreach (var item in tblFamily)
                {
                    foreach (var item1 in tblAccountress.Where(p => p.ins_indid == item.afa_indid_cabcasal || p.ins_indid == item.afa_indid_familiar))
                    {
                        // Example: enrollments in the first pair get tier 0 settings, the fifth
                        // pair tier 4, and the sixth and later pairs the MoreThenFour settings; an
                        // enrollment matched by several pairs keeps the last pair's values.
                        switch (cnt)
                        {
                            case 0:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscount0;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountPercentage0;
                                break;

                            case 1:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscount1;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountPercentage1;
                                break;

                            case 2:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscount2;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountPercentage2;
                                break;

                            case 3:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscount3;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountPercentage3;
                                break;

                            case 4:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscount4;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountPercentage4;
                                break;

                            default:
                                item1.ins_desfamcod = Config.Preferences.CompanyFamilyDiscountMoreThenFour;
                                item1.ins_desfamperc = Config.Preferences.CompanyFamilyDiscountMoreThenFourPercentage;

                                break;
                        }
                    }
                    cnt++;
                }
                // One save commits every discount assigned in the loops.
                db.SaveChanges();
                return true; // aceitou o acordo da familia sem problemas
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
