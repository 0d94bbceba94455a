/*
 * Data class pairing a Guid with a byte array that may be null or any length, and a string.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporecfotos
    {
        public System.Guid rfo_id { get; set; }
        public byte[] rfo_foto { get; set; }
        public string rfo_nomedoficheirocomextensao { get; set; }
    }
}
