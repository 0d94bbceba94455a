/*
 * Disposable citizen-card reader service: reads either return a CitizenCardCitizen or take one to
 * work on, and after StartListening, cards are delivered through the ReturnCard event.
 */
using System;
using Shared.AccessControl.Interfaces;
using Shared.AccessControl.Interfaces.CitizenCard;

namespace Shared.AccessControl.Interfaces
{
    public interface IPTEIDService : IDisposable
    {
        bool IsCardPresent { get; }
        /// <summary>
        /// getOnlyCard defaults to false, and CitizenCard.Read never sets it.
        /// </summary>
        CitizenCardCitizen Read(bool getAddress, bool getOnlyCard = false);
        CitizenCardCitizen ReadSegments(bool getPicture, bool getAddress, bool getCertificates);
        void ReadIDField(CitizenCardCitizen citizen);
        void ReadAddress(CitizenCardCitizen citizen);
        void ReadCertificates(CitizenCardCitizen citizen);
        void ReadPicture(CitizenCardCitizen citizen);
        void StartListening(bool multiReader);
        event EventHandler<CitizenCardCitizen> ReturnCard;
    }
}
