/*
 * Holds one olicenproj record: a Guid id, two optional Guids ocp_cprid and ocp_homid, insert and
 * modify stamps, and references to one spocenproj and one spohorarios_master, both null until
 * assigned.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class olicenproj
    {
        public System.Guid ocp_id { get; set; }
        public Nullable<System.Guid> ocp_cprid { get; set; }
        public Nullable<System.Guid> ocp_homid { get; set; }
        public Nullable<System.Guid> ocp_opinsert { get; set; }
        public Nullable<System.DateTime> ocp_dtinsert { get; set; }
        public Nullable<System.Guid> ocp_opmodified { get; set; }
        public Nullable<System.DateTime> ocp_dtmodified { get; set; }

        public virtual spocenproj spocenproj { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
    }
}
