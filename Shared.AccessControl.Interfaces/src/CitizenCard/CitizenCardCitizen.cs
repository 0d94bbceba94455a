using System.Collections.Generic;

namespace Shared.AccessControl.Interfaces.CitizenCard
{
    /// <summary>
    /// What a citizen-card read gives back: the reader's state, the identity fields, picture,
    /// certificates and address, and the outcome of the operation (0 read, 1 error, 2 no card).
    /// </summary>
    public class CitizenCardCitizen
    {
        public int ReaderNumber { get; set; }

        /// <summary>
        /// 0 card removed, 1 card inserted; in access-control mode 2 card read (with TaxNumber) and 3
        /// card removed.
        /// </summary>
        public int ReaderState { get; set; }

        public string Number { get; set; }

        public string CardNumber { get; set; }

        public string TaxNumber { get; set; }

        public string HealthSystemNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Genre { get; set; }

        public string Nationality { get; set; }

        public string Country { get; set; }

        public string BirthDate { get; set; }

        public string CardExpirationDate { get; set; }

        /// <summary>
        /// Picture as a base64 string.
        /// </summary>
        public string Picture { get; set; }

        public List<CitizenCardCertificate> Certificates { get; set; }

        public CitizenCardAddress Address { get; set; }

        public int OperationResult { get; set; }

        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// Certificate details as strings, as the card's certificates are read.
    /// </summary>
    public class CitizenCardCertificate
    {
        public string Label { get; set; }

        public string ExpirationDateString { get; set; }

        public string KeyAlgorithm { get; set; }

        public string PublicKey { get; set; }
    }

    /// <summary>
    /// Address read from a citizen card. The postal code is split into ZipCode1 and ZipCode2.
    /// </summary>
    public class CitizenCardAddress
    {
        public string Street { get; set; }

        public string StreetType { get; set; }

        public string District { get; set; }

        public string Building { get; set; }

        public string Country { get; set; }

        public string Type { get; set; }

        public string Door { get; set; }

        public string Parish { get; set; }

        public string Locality { get; set; }

        public string Floor { get; set; }

        public string Side { get; set; }

        public string ZipCode1 { get; set; }

        public string ZipCode2 { get; set; }

        public string FullAddress { get; set; }
    }
}
