/*
 * Holds one record as plain settable properties: a required Guid key, nullable Guid references, a
 * nullable true/false value with two dates, and insert and modify audit fields, plus virtual
 * references to four related classes. The class has no logic of its own. Because it is partial,
 * other declarations may add members.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoindividuosconsentimentos
    {

        public System.Guid icons_id { get; set; }
        public Nullable<System.Guid> icons_indid { get; set; }
        public Nullable<System.Guid> icons_prpid { get; set; }
        public Nullable<int> icons_consid { get; set; }
        /// <summary>
        /// This is nullable, so an unset value stays distinct from false.
        /// </summary>
        public Nullable<bool> icons_value { get; set; }
        public Nullable<System.DateTime> icons_data { get; set; }
        public Nullable<System.DateTime> icons_validade { get; set; }
        public Nullable<System.Guid> icons_opinsert { get; set; }
        public Nullable<System.DateTime> icons_dtinsert { get; set; }
        public Nullable<System.Guid> icons_opmodified { get; set; }
        public Nullable<System.DateTime> icons_dtmodified { get; set; }


        /// <summary>
        /// These references are virtual, so a derived type can override them; nothing in this class
        /// assigns them.
        /// </summary>
        public virtual spoconsentimento spoconsentimento { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoprospectind spoprospectind { get; set; }
        public virtual spoindusers spoindusers { get; set; }
          
    }
}
