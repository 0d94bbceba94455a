/*
 * Scheduled process record; its metadata class spoagendamentoprocessosExtended supplies
 * annotations through MetadataType. It holds schedule settings, email, card and SMS ids, and
 * filter, argument and query text, plus two computed properties kept out of the mapping. JobName
 * builds a name only for scheduled rows. SendAtTimeString shows apr_schedulehour to forms as HH:mm
 * and parses form input back into it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.DataModel
{
    [MetadataType(typeof(spoagendamentoprocessosExtended))]
    public partial class spoagendamentoprocessos
    {
        public int apr_id { get; set; }
        public string apr_app { get; set; }
        public bool apr_status { get; set; }
        public Nullable<System.DateTime> apr_lastexecution { get; set; }
        public Nullable<int> apr_scheduledaytype { get; set; }
        public Nullable<int> apr_scheduleday { get; set; }
        public Nullable<bool> apr_scheduled { get; set; }
        public Nullable<System.DateTime> apr_scheduledfrom { get; set; }
        public Nullable<System.DateTime> apr_scheduleduntil { get; set; }
        /// <summary>
        /// Only the time of day in this value matters to SendAtTimeString; its setter stores the
        /// time on the current local date.
        /// </summary>
        public Nullable<System.DateTime> apr_schedulehour { get; set; }
        public Nullable<System.Guid> apr_opinserted { get; set; }
        public Nullable<System.DateTime> apr_dtinserted { get; set; }
        public Nullable<System.Guid> apr_opmodified { get; set; }
        public Nullable<System.DateTime> apr_dtmodified { get; set; }
        public Nullable<int> apr_prpid { get; set; }
        public Nullable<int> apr_emailid { get; set; }
        public Nullable<bool> apr_email { get; set; }
        public string apr_filterphrase { get; set; }
        public string apr_args { get; set; }
        public string apr_query { get; set; }
        public string apr_filtercolumns { get; set; }
        public Nullable<int> apr_cardId { get; set; }
        public Nullable<int> apr_smsid { get; set; }
        public Nullable<short> apr_apptype { get; set; }
        public Nullable<short> apr_handler { get; set; }

        /// <summary>
        /// NotMapped keeps this computed value out of the database mapping.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string JobName
        {
            get
            {
                string jobName = null;
                // Comparing the nullable bool to true treats both null and false as unscheduled,
                // which gives null. For example, apr_id 12 with apr_scheduled true gives
                // "Process-12".
                if (apr_scheduled == true)
                    jobName = string.Join("-", "Process", apr_id);
                return jobName;
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        [Display(Name = "Hora de envio")]
        public string SendAtTimeString 
        {
            // The format is 24-hour: 14:05 shows as "14:05". A null hour shows as "00:00", so an
            // unset time looks the same as midnight.
            get { return apr_schedulehour?.ToString("HH:mm") ?? "00:00"; }
            // Input is split on ':' and only the first two parts are read, so "10:00:30" stores
            // 10:00 and drops the seconds. For "9:30", the result is today's date plus 9 hours and
            // 30 minutes.
            set
            {
                //guardamos o valor que vem do form, maior prob.: 10:00
                string[] timeParts = value?.Split(':');
                // A null value, input with no colon and unparseable parts leave the stored hour
                // unchanged.
                if (timeParts?.Length > 1 && int.TryParse(timeParts[0], out int hours) && int.TryParse(timeParts[1], out int mins))
                    //converter a string para um formato de hora na DB que pode ser guardado
                    apr_schedulehour = DateTime.Now.Date.AddHours(hours).AddMinutes(mins);
            }
        }
    }
}
