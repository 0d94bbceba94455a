using ESPORT.BLLv3.WaitingList;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class WaitingListCore
    {
        /// <summary>
        /// Retorna a lista de espera do utilizador.
        /// </summary>
        public IEnumerable<UserActivities> Read(string id, WaitingListInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }

            using (WaitingList bll = new WaitingList())
            {
                return bll.GetUserWaitingList(userId, request);
            }
        }

        /// <summary>
        /// Inclui o utilizador na lista de espera.
        /// </summary>
        public IEnumerable<UserActivities> Create(string id, WaitingListInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }

            using (WaitingList bll = new WaitingList())
            {
                return bll.AddToWaitingList(userId, request);
            }
        }

        /// <summary>
        /// Remove  a atividade da lista de espera do utilizador.
        /// </summary>
        public IEnumerable<UserActivities> Delete(string id, WaitingListInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }

            using (WaitingList bll = new WaitingList())
            {
                return bll.CancelUserWaitingList(userId, request);
            }
        }

        /// <summary>
        /// Retorna a lista de espera da atividade.
        /// </summary>
        public IEnumerable<UserActivities> GetWaitingList(WaitingListInputParameters request)
        {
            using (WaitingList bll = new WaitingList())
            {
                return bll.GetWaitingList(request);
            }
        }
    }
}
