using ESPORT.Contracts;
using ESPORT.Resources;
using System;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ParQ
{
    /// <summary>
    /// The member's PAR-Q health questionnaire (spoPARQ).
    /// </summary>
    public class ParQ : BaseManager
    {
        /// <summary>
        /// Saves the answers of the member given as id; the answers go in questionnaire order.
        /// </summary>
        public Result UpdateParQ(string id, ParQInputParameters request, Guid FirstUser)
        {
            if (!Guid.TryParse(id, out Guid indId))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, request.Language), HttpStatusCode.BadRequest);
            }

            if (GetSpoindividuos(indId) == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language), HttpStatusCode.ExpectationFailed);
            }

            using (ManageUser.ManageUser manager = new ManageUser.ManageUser())
            {
                manager.UpdateParQ(indId, FirstUser, request.Language, request.ParQ);
            }

            return new Result() { Success = true };
        }
    }
}
