/*
 * Updates the key, barcode and companion barcode of one active card and returns the card's stored
 * values afterwards. The card is found either through its owner's VAT number or through the
 * visible card number parsed from id. If both lookup inputs are blank, or no active card matches,
 * the call throws a WebFaultException with a localized message.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using System;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public class UserCardManager : BaseManager
    {
        public Contracts.UserCard UpdateCardTag(string id, UserCardInputParameters input)
        {
            // The call fails only when both lookups are blank. When a VAT number is given, it
            // takes precedence over id (see the branch below).
            if (string.IsNullOrWhiteSpace(id) && string.IsNullOrWhiteSpace(input.VATNumber))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            spocartoes card = null;

            if (!string.IsNullOrWhiteSpace(input.VATNumber))
                card = db.spoindividuos.FirstOrDefault(p => p.ind_ncont == input.VATNumber)?.spocartoes.FirstOrDefault(p => p.car_status == true);
            else
            {
                int? dataId = null;
                if (int.TryParse(id, out var value))
                    dataId = value;
                card = db.spocartoes.FirstOrDefault(p => p.car_visnum == dataId && p.car_status == true);
            }

            if (card == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language), HttpStatusCode.ExpectationFailed);

            // A blank input keeps the stored value. Because of this, these three fields can be
            // replaced through this call but never cleared to empty.
            card.car_chave = !string.IsNullOrWhiteSpace(input.Key) ? input.Key : card.car_chave;
            card.car_codbarras = !string.IsNullOrWhiteSpace(input.Barcode) ? input.Barcode : card.car_codbarras;
            card.car_acompanhante = !string.IsNullOrWhiteSpace(input.BarcodeCompanion) ? input.BarcodeCompanion : card.car_acompanhante;
            db.SaveChanges();

            return new Contracts.UserCard
            {
                Id = card?.car_numero,
                Barcode = card?.car_codbarras,
                BarcodeCompanion = card?.car_acompanhante,
                Key = card?.car_chave,
                Letter = card?.car_visstr,
                Number = card?.car_visnum,
                Type = card?.car_tipo
            };
        }
    }
}
