/*
 * Two-property entity, an int and a string, with no navigation properties.
 */
namespace ESPORT.DataModel
{
    public partial class assistente
    {
        public int ass_id { get; set; }
        public string ass_info { get; set; }
    }
}
