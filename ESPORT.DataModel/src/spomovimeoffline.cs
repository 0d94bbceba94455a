/*
 * Holds one flat record with an int id, two guid references, an identifier string, a timestamp,
 * two int ids, a code string and a flag. It declares no navigation properties, so related records
 * can only be reached by looking up these values.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomovimeoffline
    {
        public int mol_id { get; set; }
        public Nullable<System.Guid> mol_movid { get; set; }
        public Nullable<System.Guid> mol_indid { get; set; }
        public string mol_identificador { get; set; }
        public Nullable<System.DateTime> mol_data { get; set; }
        public Nullable<int> mol_serverid { get; set; }
        public Nullable<int> mol_deviceid { get; set; }
        public string mol_dmsgcod { get; set; }
        public Nullable<bool> mol_diferente { get; set; }
    }
}
