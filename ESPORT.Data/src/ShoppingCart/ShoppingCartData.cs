using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.ShoppingCart
{
    /// <summary>
    /// Logger is not serialized; it is used in-process only.
    /// </summary>
    public class ShoppingCartRequest
    {
        public string Id { get; set; }
        public ILogger Logger { get; set; }
        public ShoppingCartInputParameters Parameters { get; set; }

    }
    public class ShoppingCartResponse : BaseResponse
    {
        /// <summary>
        /// ESPORT.Contracts.ShoppingCart is qualified because this namespace bears the same name.
        /// </summary>
        public ESPORT.Contracts.ShoppingCart ShoppingCart { get; set; }

     }
}
