/*
 * Defines an int-backed set of unit codes, three of which reuse the numbers of matching
 * Tax_UnidMed members so that the two enums agree on those three.
 */
using ESPORT.Resources;
using System.ComponentModel.DataAnnotations;
namespace ESPORT.Enums
{
    public enum Tax_UnidMedRen
    {
        /// <summary>
        /// Anual, Bimestral and Epoca copy their numbers from Tax_UnidMed, so casting one of those
        /// values here gives the same number; Mensal onward are fixed literals 3 to 24.
        /// </summary>
        Anual           = (int)Tax_UnidMed.Anual          ,
        Bimestral       = (int)Tax_UnidMed.Bimestral      ,
        Epoca           = (int)Tax_UnidMed.Epoca          ,
        Mensal          = 3,
        NDias           = 4,
        Semestral       = 5,
        Trimestral      = 6,
        ACivil          = 7,
        Vitalicio       = 8,
        Quinzenal       = 9,
        Semanal         = 10,
        Anos = 11,
        Bimestres = 12,
        Ciclos = 13,
        Dias = 14,
        EPOCAS = 15,
        Epoca_Especial = 16,
        Epocas = 17,
        Horas = 18,
        Mensalidades = 19,
        Meses = 20,
        Normal = 21,
        Semanais = 22,
        Semestres = 23,
        Trimestres = 24,
    }
}
