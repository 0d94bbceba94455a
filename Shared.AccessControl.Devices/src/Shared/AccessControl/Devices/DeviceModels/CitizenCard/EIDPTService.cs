/*
 * Reads a citizen card through the static Pteid API and fills a CitizenCardCitizen. Read and
 * ReadSegments each register the CSJ2K bitmap creator, open the library with Init, set SOD
 * checking, run ReadIDField and then, depending on their flags, ReadCertificates, ReadPicture and
 * ReadAddress. Both call Exit whether the reads succeed or throw. The Read* helpers assume the
 * library is already open and write straight into the citizen they are given, passing text through
 * Convert2UTF8. CardEventsCallback turns a reader state word into a ReturnCard event that carries
 * only the reader state.
 */
using CSJ2K;
using CSJ2K.j2k.util;
using CSJ2K.Util;
using eidpt;
using Shared.AccessControl.Interfaces;
using Shared.AccessControl.Interfaces.CitizenCard;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

namespace Shared.AccessControl.Devices.DeviceModels.CitizenCard
{
    public class EIDPTService : IPTEIDService, IDisposable
    {
        public event EventHandler<CitizenCardCitizen> ReturnCard;

        public bool IsCardPresent => GetCardStatus();

        /// <summary>
        /// A card type above zero counts as present, and any exception from the library reports
        /// false.
        /// </summary>
        private bool GetCardStatus()
        {
            bool result = true;
            try
            {
                result = Pteid.GetCardType() > 0;
            }
            catch (Exception ex)
            {
                result = false;
            }

            return result;
        }

        protected virtual void OnReturnCard(CitizenCardCitizen e)
        {
            ReturnCard?.Invoke(this, e);
        }

        public void StartListening(bool listen)
        {
            throw new Exception("Not Implemented");          
        }

        public void ReadPicture(CitizenCardCitizen citizen)
        {
            PteidPic picture = Pteid.GetPic();

            // When there is no picture, citizen.Picture is left unchanged.
            if (picture == null || picture.picture == null)
            {
                return;
            }
            // CSJ2K decodes the JPEG 2000 bytes into a Bitmap, which relies on the creator
            // registered in Read or ReadSegments. ImageConverter then serialises that Bitmap back
            // to bytes for Base64.
            var bitmap = J2kImage.FromBytes(picture.picture).As<Bitmap>();
            var converter = new ImageConverter();
            var result = (byte[])converter.ConvertTo(bitmap, typeof(byte[]));
            var strBase64 = Convert.ToBase64String(result);

            citizen.Picture = strBase64;
        }

        public void CardEventsCallback(int lRet, uint ulState, IntPtr callbackData)
        {
            short readerState = 0;
            // Only bit 0x100 of the low 16 bits decides the state. For example, ulState 0x0100
            // gives ReaderState 1 (inserted), while 0x10000 masks to 0 and gives 0 (removed).
            if ((ulState & 0xFFFFu & 0x100u) != 0)
            {
                readerState = 1;
                Console.WriteLine("Card inserted");
            }
            else
            {
                Console.WriteLine("Card removed");
            }

            ReturnCard?.Invoke(this, new CitizenCardCitizen
            {
                ReaderState = readerState
            });
        }

        public void ReadCertificates(CitizenCardCitizen citizen)
        {
            PteidCertif[] certificates = Pteid.GetCertificates();
            // A null array leaves citizen.Certificates as it was, and an empty array sets an empty
            // list.
            if (certificates == null)
            {
                return;
            }

            var list = new List<CitizenCardCertificate>();

            foreach (PteidCertif pteidCertif in certificates)
            {
                // If X509Certificate2 cannot parse an entry it throws, which ends the loop and
                // leaves citizen.Certificates unset.
                var x509Certificate = new X509Certificate2(pteidCertif.certif);
                list.Add(new CitizenCardCertificate()
                {
                    Label = pteidCertif.certifLabel,
                    ExpirationDateString = x509Certificate.GetExpirationDateString(),
                    KeyAlgorithm = x509Certificate.GetKeyAlgorithm(),
                    PublicKey = x509Certificate.GetPublicKeyString()
                });
            }

            citizen.Certificates = list;
        }

        public void ReadIDField(CitizenCardCitizen citizen)
        {
            var id = Pteid.GetID();

            citizen.Number = Convert2UTF8(id.cardNumber);
            citizen.CardNumber = Convert2UTF8(id.numBI);
            citizen.Nationality = Convert2UTF8(id.nationality);
            citizen.Genre = Convert2UTF8(id.sex);
            citizen.Country = Convert2UTF8(id.country);
            citizen.HealthSystemNumber = Convert2UTF8(id.numSNS);
            citizen.TaxNumber = Convert2UTF8(id.numNIF);
            citizen.LastName = Convert2UTF8(id.name);
            citizen.FirstName = Convert2UTF8(id.firstname);
            citizen.CardExpirationDate = Convert2UTF8(id.validityDate);
            citizen.BirthDate = Convert2UTF8(id.birthDate);
        }

        public void ReadAddress(CitizenCardCitizen citizen)
        {
            PteidAddr addr = Pteid.GetAddr();

            // This writes into the existing citizen.Address without creating one, so Address must
            // be non-null before the call.
            citizen.Address.Street = Convert2UTF8(addr.street);
            citizen.Address.StreetType = Convert2UTF8(addr.streettype);
            citizen.Address.District = Convert2UTF8(addr.districtDesc);
            citizen.Address.Building = Convert2UTF8(addr.building);            
            citizen.Address.Country = Convert2UTF8(addr.country);
            citizen.Address.Type = Convert2UTF8(addr.addrType);
            citizen.Address.Parish = Convert2UTF8(addr.freguesiaDesc);
            citizen.Address.Locality = Convert2UTF8(addr.locality);
            citizen.Address.Door = Convert2UTF8(addr.door);
            citizen.Address.Floor = Convert2UTF8(addr.floor);
            citizen.Address.Side = Convert2UTF8(addr.side);
            citizen.Address.ZipCode1 = Convert2UTF8(addr.cp4);
            citizen.Address.ZipCode2 = Convert2UTF8(addr.cp3);
        }

        public CitizenCardCitizen Read(bool _address, bool getOnlyCard = false)
        {
            var citizen = new CitizenCardCitizen();
            try
            {
                // Registration, Init and SOD checking are all set before the first Pteid read
                // below.
                BitmapImageCreator.Register();               
                Pteid.Init(null);
                Pteid.SetSODChecking(1);

                ReadIDField(citizen);

                if (!getOnlyCard)
                {
                    ReadCertificates(citizen);
                    ReadPicture(citizen);

                    if (_address)
                    {
                        ReadAddress(citizen);
                    }
                }
            }
            catch (Exception e)
            {
                // Exit runs on both paths so the library is closed even when a read throws, and
                // the exception is then passed on to the caller.
                Pteid.Exit(0);
                throw e;
            }

            Pteid.Exit(0);

            return citizen;
        }

        public CitizenCardCitizen ReadSegments(bool getPicture, bool getAddress, bool getCertificates)
        {
            var citizen = new CitizenCardCitizen();
            try
            {
                BitmapImageCreator.Register();               
                Pteid.Init(null);
                Pteid.SetSODChecking(1);
                
                ReadIDField(citizen);
                // OperationResult stays 0 unless the address step fails. Failures in the ID,
                // picture or certificate steps propagate instead.
                citizen.OperationResult = 0;
                if (getPicture)
                {
                    ReadPicture(citizen);
                }

                if (getCertificates)
                {
                    ReadCertificates(citizen);
                }

                if (getAddress)
                {
                    try
                    {
                        ReadAddress(citizen);
                    }
                    catch (Exception e)
                    {
                        // An address failure is reported in the result rather than thrown, so
                        // fields already read are kept. An empty or whitespace message becomes
                        // "undefined".
                        citizen.OperationResult = 1;
                        citizen.ErrorCode = !string.IsNullOrWhiteSpace(e.Message) ? e.Message : "undefined";
                    }
                }
            }
            catch (Exception e)
            {
                Pteid.Exit(0);
                throw e;
            }

            Pteid.Exit(0);
            return citizen;
        }

        /// <summary>
        /// The string is encoded to ISO-8859-1 bytes and those bytes are decoded as UTF-8, so "Ã©"
        /// (0xC3 0xA9) becomes "é". Null or whitespace input yields an empty string, and a failure
        /// is wrapped with the input in its message.
        /// </summary>
        private string Convert2UTF8(string input)
        {
            string output = string.Empty;

            if (!string.IsNullOrWhiteSpace(input))
            {
                try
                {
                    output = System.Text.Encoding.UTF8.GetString(
                        System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(input));                    
                }
                catch (Exception e)
                {
                    throw new Exception("UTF8 conversion of string: " + input + " failed", e);
                }
            }

            return output;
        }

        public void Dispose()
        {
            // Closes the Pteid library. Read and ReadSegments already do this at the end of each
            // call.
            Pteid.Exit(0);
        }
    }
}
