/*
 * Stores one email string with an optional insert date, nothing more.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spomails_newsletter
    {
        public string news_email { get; set; }
        public Nullable<System.DateTime> news_dtinsert { get; set; }
    }
}
