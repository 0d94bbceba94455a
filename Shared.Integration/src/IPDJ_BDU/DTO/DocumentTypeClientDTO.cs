/*
 * Document type record: id, active flag, nameEN and namePT texts, and an integer order.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class DocumentTypeClientDTO
    {
        public bool active { get; set; }
        public int id { get; set; }
        public string nameEN { get; set; }
        public string namePT { get; set; }
        public int order { get; set; }
    }
}
