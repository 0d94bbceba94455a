/*
 * Function-status holder of three strings (description, name and value) with no logic.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class EntityFunctionStatusDTO
    {
        public string description { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
