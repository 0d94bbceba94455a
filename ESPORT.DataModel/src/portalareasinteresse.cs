/*
 * Holds an int id, a non-nullable bool status that starts false, a string, and a
 * portaldirnacareasint collection that starts as an empty HashSet.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
public partial class portalareasinteresse
{
    public int ai_id { get; set; }

    public bool ai_status { get; set; }

    public string ai_descricao { get; set; }

    public virtual ICollection<portaldirnacareasint> portaldirnacareasint { get; set; } = new HashSet<portaldirnacareasint>();
}
}
