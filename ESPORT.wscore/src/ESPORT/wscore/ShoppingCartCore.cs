/*
 * Cart operations that forward to a ShoppingCartManager created and disposed for each call.
 * Create, Update and Delete first decide whose cart is affected. They pass that GUID alongside the
 * unchanged id, the FirstUser GUID and the LstEpo list, and Create and Delete also forward the
 * conf4002 configuration and a logger. HandleCartLogin passes the user and session ids straight to
 * the manager's HandleUserLogin.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.ShoppingCartManager;
using ESPORT.DataModel;
using Shared.Utils.Interfaces;
using ESPORT.Resources;
using ESPORT.Enums;

namespace ESPORT.wscore
{
    public class ShoppingCartCore
    {
        public ShoppingCart Read(string id, ShoppingCartInputParameters request)
        {           
            ShoppingCart ret;
            using (var bll = new ShoppingCartManager())
                ret = bll.ShoppingCart_Read(id, request);
            return ret;
        }

        public ShoppingCart Create(string id, ShoppingCartInputParameters request, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo, Configuration conf4002, ILogger logger)
        {
            ShoppingCart ret;
            // For a Purchase request with a non-blank id, the id itself is parsed as the owner
            // GUID, and new Guid throws FormatException if it is not in GUID form. Otherwise
            // UserFinal is used; for example, a Purchase with a blank id, or any non-Purchase
            // type, falls back to UserFinal.
            using (var bll = new ShoppingCartManager())
                ret = bll.ShoppingCart_Create(id, request, request.Type == ShoppingCartTypes.Purchase && !string.IsNullOrWhiteSpace(id)? new Guid(id) : UserFinal, FirstUser, LstEpo, conf4002, logger);
            return ret;
        }

        public ShoppingCart Update(string id, ShoppingCartInputParameters request, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo)
        {
            ShoppingCart ret;
            // Uses the same owner rule as Create, without the configuration and logger arguments.
            using (var bll = new ShoppingCartManager())
                ret = bll.ShoppingCart_Update(id, request, request.Type == ShoppingCartTypes.Purchase && !string.IsNullOrWhiteSpace(id) ? new Guid(id) : UserFinal, FirstUser, LstEpo);
            return ret;
        }

        public ShoppingCart Delete(string id, ShoppingCartInputParameters request, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo, Configuration conf4002, ILogger logger)
        {
            ShoppingCart ret;
            using (var bll = new ShoppingCartManager())
                ret = bll.ShoppingCart_Delete(id, request, request.Type == ShoppingCartTypes.Purchase && !string.IsNullOrWhiteSpace(id) ? new Guid(id) : UserFinal, FirstUser, LstEpo, conf4002, logger);
            return ret;
        }

        public string HandleCartLogin(string userId, string sessionId, string L)
        {
            string ret;
            using (var bll = new ShoppingCartManager())
                ret = bll.HandleUserLogin(userId, sessionId, L);

            return ret;
        }
    }
}
