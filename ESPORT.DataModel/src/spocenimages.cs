/*
 * Part of spocenimages, with an int ceni_id and a byte[] ceni_image. The property stores the array
 * reference itself, so later changes to that array show through it.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocenimages
    {
        public int ceni_id { get; set; }
        public byte[] ceni_image { get; set; }
    }
}
