/*
 * Serializable holder for one professional entry with its time strings, contact, client
 * description, an integer field and a schedulability flag. The nine-argument constructor stores a
 * parent Guid in Father, and the eight-argument one leaves Father null. The parameterless one
 * leaves every property null, since all are strings or nullable types.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class ChooseProfessionals
    {
        public System.Nullable<System.Guid> ProId { get; set; }
        /// <summary>
        /// Holds the parent's Guid; the eight-argument constructor always leaves it null.
        /// </summary>
        public System.Nullable<System.Guid> Father { get; set; }
        public System.String HoraIni { get; set; }
        public System.String HoraFim { get; set; }
        public System.String ProName { get; set; }
        public System.String Contact { get; set; }
        public System.String ClientDesc { get; set; }
        public System.Nullable<System.Int32> HomThorid { get; set; }
        public System.Nullable<bool> CanBeScheduled { get; set; }

        /// <summary>
        /// Nested entry under the parent given by pai; the contact argument is stored in Contact.
        /// </summary>
        public ChooseProfessionals(System.Nullable<System.Guid> proid, System.Nullable<System.Guid> pai, System.String proName, System.String horaini, System.String horaFim, System.String clientDesc, System.String contact, System.Nullable<System.Int32> homThorid, System.Nullable<bool> canBeScheduled)
        {
            // The parameters run proName, horaini, horaFim, clientDesc, contact, so five string
            // arguments sit side by side; a positional call that swaps any of them still compiles
            // and lands in the wrong property.
            this.ProId = proid;
            this.Father = pai;
            this.Contact = contact;
            this.ProName = proName;
            this.HoraIni = horaini;
            this.HoraFim = horaFim;
            this.ClientDesc = clientDesc;
            this.HomThorid = homThorid;
            this.CanBeScheduled = canBeScheduled;
        }
        /// <summary>
        /// Top-level entry: Father is null; contact is stored in Contact.
        /// </summary>
        public ChooseProfessionals(System.Nullable<System.Guid> proid, System.String proName, System.String horaini, System.String horaFim, System.String clientDesc, System.String contact, System.Nullable<System.Int32> homThorid, System.Nullable<bool> canBeScheduled)
        {
            this.ProId = proid;
            this.Father = null;
            this.Contact = contact;
            this.ProName = proName;
            this.HoraIni = horaini;
            this.HoraFim = horaFim;
            this.ClientDesc = clientDesc;
            this.HomThorid = homThorid;
            this.CanBeScheduled = canBeScheduled;
        }

        public ChooseProfessionals()
        {
        }
    }
}
