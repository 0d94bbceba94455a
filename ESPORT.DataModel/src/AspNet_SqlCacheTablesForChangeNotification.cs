/*
 * Plain entity holding three values per row: a string, a DateTime and an int, none of which can be
 * null at the CLR level.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class AspNet_SqlCacheTablesForChangeNotification
    {
        public string tableName { get; set; }
        public System.DateTime notificationCreated { get; set; }
        public int changeId { get; set; }
    }
}
