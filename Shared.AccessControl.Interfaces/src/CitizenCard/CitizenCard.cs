/*
 * Forwards each citizen-card read to the IPTEIDService given at construction, adding no logic or
 * state of its own, so every result comes straight from that service.
 */
using Shared.AccessControl.Interfaces;

namespace Shared.AccessControl.Interfaces.CitizenCard
{
    public class CitizenCard
    {
        /// <summary>
        /// Set once in the constructor, and each method below calls it directly.
        /// </summary>
        private readonly IPTEIDService pteidService;

        public CitizenCard(IPTEIDService pteid_service)
        {
            pteidService = pteid_service;
        }

        /// <summary>
        /// Calls the service's Read with only getAddress, so getOnlyCard keeps its default of
        /// false.
        /// </summary>
        public CitizenCardCitizen Read(bool getAddress)
        {
            return pteidService.Read(getAddress);
        }

        public CitizenCardCitizen ReadSegments(bool getPicture, bool getAddress, bool getCertificates)
        {
            return pteidService.ReadSegments(getPicture, getAddress, getCertificates);
        }

        public void ReadIDField(CitizenCardCitizen citizen)
        {
            pteidService.ReadIDField(citizen);
        }

        public void ReadAddress(CitizenCardCitizen citizen)
        {
            pteidService.ReadAddress(citizen);
        }

        public void ReadCertificates(CitizenCardCitizen citizen)
        {
            pteidService.ReadCertificates(citizen);
        }

        public void ReadPicture(CitizenCardCitizen citizen)
        {
            pteidService.ReadPicture(citizen);
        }

    }
}
