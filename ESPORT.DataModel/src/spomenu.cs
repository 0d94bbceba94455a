/*
 * Holds one menu entry with display strings, short position and level fields, and licensing
 * fields. It links to one licenciamento record and to two collections, spousrmenu and
 * spoperfilmenu, which the constructor starts as empty HashSets.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spomenu
    {
        public spomenu()
        {
            // Both sets start empty, so a new entry can take links at once. They stay separate
            // relationships, and an item in one is not reflected in the other.
            this.spousrmenu = new HashSet<spousrmenu>();
            this.spoperfilmenu = new HashSet<spoperfilmenu>();
        }

        /// <summary>
        /// The key is a string rather than a number, so it is null on a new instance until
        /// assigned.
        /// </summary>
        public string men_id { get; set; }
        public Nullable<int> men_principal { get; set; }
        public string men_opcao { get; set; }
        public string men_info { get; set; }
        public Nullable<short> men_suplin { get; set; }
        public Nullable<short> men_supcol { get; set; }
        public string men_icone { get; set; }
        public string men_link { get; set; }
        public Nullable<short> men_nivel { get; set; }
        public Nullable<int> men_licid { get; set; }
        public Nullable<bool> men_licenciado { get; set; }
        public string men_target { get; set; }

        public virtual licenciamento licenciamento { get; set; }
        public virtual ICollection<spousrmenu> spousrmenu { get; set; }
        public virtual ICollection<spoperfilmenu> spoperfilmenu { get; set; }
    }
}
