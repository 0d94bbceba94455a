/*
 * Holds a group int id, a string, an optional order int and a mosconf collection that starts as an
 * empty HashSet.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
public partial class mosconfgrp
{
    public int grp_id { get; set; }

    public string grp_descricao { get; set; }

    public int? grp_ordem { get; set; }

    public virtual ICollection<mosconf> mosconf { get; set; } = new HashSet<mosconf>();
}
}
