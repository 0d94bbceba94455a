/*
 * Part of spoavatreinos_detalhe, with an int avad2_id and two virtual single references, to
 * spoavaexercicios and spoprojectos. Both references are null until they are set.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavatreinos_detalhe
    {
        public int avad2_id { get; set; }
    
        public virtual spoavaexercicios spoavaexercicios { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
