/*
 * Reads a citizen card through the pt.portugal.eid SDK, caching a reader context, the card and its
 * ID object between calls. The Read* helpers use the cached card and ID when set and otherwise
 * fetch them fresh from readerContext, so readerContext must exist whenever the cache is empty.
 * ReadSegments refreshes the cache, reads the chosen sections and always ends in Dispose, which
 * clears the cache; Read disposes only when it reads more than the ID. StartListening hooks
 * CardEventsCallback to one reader or to every reader. The callback then raises ReturnCard events
 * for insertion, removal and, for a present card, its tax number.
 */
using pt.portugal.eid;
using Shared.AccessControl.Interfaces;
using Shared.AccessControl.Interfaces.CitizenCard;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Shared.AccessControl.Devices.DeviceModels.CitizenCard
{
    public class PTEIDService : IPTEIDService, IDisposable
    {
         /// <summary>
         /// Default reader used by the single-reader paths and by the ?? fallbacks in the Read*
         /// methods. It stays null after the parameterless constructor.
         /// </summary>
         private pt.portugal.eid.PTEID_ReaderContext readerContext = null;
         /// <summary>
         /// Cached card and ID, set by the bool constructor or ReadSegments and cleared by Dispose.
         /// </summary>
         private pt.portugal.eid.PTEID_EIDCard card = null;
         private pt.portugal.eid.PTEID_EId eid = null;
         /// <summary>
         /// Set only by multi-reader StartListening. While it is non-null, CardEventsCallback picks
         /// the reader by index instead of using readerContext.
         /// </summary>
         private pt.portugal.eid.PTEID_ReaderSet readerSet = null;
         /// <summary>
         /// When true, the callback skips its first, bare insert/remove event.
         /// </summary>
         private bool _accessControl = false;
        public event EventHandler<CitizenCardCitizen> ReturnCard;

        /// <summary>
        /// Only initialises the SDK. A call to new PTEIDService() resolves here rather than to the
        /// optional-parameter constructor, which leaves readerContext null.
        /// </summary>
        public PTEIDService()
        {
            PTEID_ReaderSet.initSDK();
        }

        /// <summary>
        /// Does not call initSDK. With false it takes the default reader and caches the card and ID
        /// if a card is already inserted; with true it registers the single-reader callback
        /// instead.
        /// </summary>
        public PTEIDService(bool accessControl = false)
        {
            _accessControl = accessControl;

            if (!accessControl)
            {
                readerContext = PTEID_ReaderSet.instance().getReader();
                readerContext.isCardPresent();

                if (IsCardPresent)
                {
                    card = readerContext.getEIDCard();
                    eid = card.getID();
                }
            }
            else
            {
                StartListening();
            }
        }

        /// <summary>
        /// Returns false instead of throwing when no reader context exists.
        /// </summary>
        public bool IsCardPresent => readerContext?.isCardPresent() ?? false;

        protected virtual void OnReturnCard(CitizenCardCitizen e)
        {
            ReturnCard?.Invoke(this, e);
        }

        /// <summary>
        /// Multi-reader mode registers the callback on every reader with that reader's index as
        /// callback data, and the callback casts the index back to find the reader. Single-reader
        /// mode uses the default reader with 0.
        /// </summary>
        public void StartListening(bool multiReader = false)
        {
            if (multiReader)
            {
                readerSet = PTEID_ReaderSet.instance();
                for (uint i = 0; i < readerSet.readerCount(); i++)
                {
                    readerSet.getReaderByNum(i).SetEventCallback(new PTEID_SetEventDelegate(CardEventsCallback), (IntPtr)i);
                }
                return;
            }

            readerContext = PTEID_ReaderSet.instance().getReader();
            readerContext.SetEventCallback(new PTEID_SetEventDelegate(CardEventsCallback), (IntPtr)0);
        }

        public void CardEventsCallback(int lRet, uint ulState, IntPtr callbackData)
        {
            short readerState = 0;
            // Example: ulState 0x0100 sets the 0x100 bit and gives ReaderState 1, while 0x10000
            // masks to 0 and gives 0.
            if ((ulState & 0xFFFFu & 0x100u) != 0)
            {
                readerState = 1;
                Console.WriteLine("Card inserted");
            }
            else
            {
                Console.WriteLine("Card removed");
            }

            // Outside access-control mode, subscribers get this bare state event first and may get
            // a second event below from the same callback.
            if (!_accessControl)
            {
                ReturnCard?.Invoke(this, new CitizenCardCitizen
                {
                    ReaderState = readerState
                });
            }

            bool cardPresent = false;
            if (readerSet != null)
            {
                try
                {
                    // A failed presence query counts as no card.
                    cardPresent = readerSet.getReaderByNum((uint)(int)callbackData).isCardPresent();
                }
                catch
                {
                }

                if (cardPresent)
                {
                    try
                    {
                        // ReaderState 2 carries the tax number and reader index. If reading them
                        // throws, no event is raised for the present card.
                        ReturnCard?.Invoke(this, new CitizenCardCitizen()
                        {
                            TaxNumber = readerSet.getReaderByNum((uint)(int)callbackData).getEIDCard().getID().getTaxNo(),
                            ReaderNumber = (int)callbackData,
                            ReaderState = 2
                        });
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // ReaderState 3 reports that no card was found.
                    ReturnCard?.Invoke(this, new CitizenCardCitizen
                    {
                        ReaderState = 3
                    });
                }
                // Multi-reader mode never falls through to the readerContext branch.
                return;
            }

            if (readerContext != null)
            {
                try
                {
                    cardPresent = readerContext.isCardPresent();
                }
                catch
                {
                }

                if (cardPresent)
                {
                    try
                    {
                        var citizenCard = new CitizenCardCitizen()
                        {
                            TaxNumber = readerContext.getEIDCard().getID().getTaxNo(),
                            ReaderNumber = (int)callbackData,
                            ReaderState = 2
                        };

                        // Fields come from the cached ID when one is set, otherwise from the card
                        // now in the default reader.
                        ReadIDField(citizenCard);
                        ReturnCard?.Invoke(this, citizenCard);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    ReturnCard?.Invoke(this, new CitizenCardCitizen
                    {
                        ReaderState = 3
                    });
                }
            }
        }

        public void ReadPicture(CitizenCardCitizen citizen)
        {
            // Uses the ID cached by the constructor or ReadSegments when present, otherwise asks
            // the reader for the card again.
            PTEID_ByteArray photo = (eid ?? readerContext.getEIDCard().getID()).getPhotoObj().getphoto();
            // The photo bytes are Base64-encoded as returned by the SDK, with no image decoding.
            var base64 = Convert.ToBase64String(photo.GetBytes());
            citizen.Picture = base64;

            if (photo != null)
            {
                photo.Dispose();
            }
        }

        public void ReadCertificates(CitizenCardCitizen citizen)
        {
            var list = new List<PTEID_Certificate>();
            var certificates = new List<CitizenCardCertificate>();
            // Uses the cached card when set, otherwise a fresh one from readerContext.
            var eidCard = card ?? readerContext.getEIDCard();
            // The result keeps the order root, CA, signature, authentication. Null entries are
            // skipped, and each certificate object is disposed once it has been read.
            list.Add(eidCard.getRoot());
            list.Add(eidCard.getCA());
            list.Add(eidCard.getSignature());
            list.Add(eidCard.getAuthentication());
            foreach (var item in list)
            {
                if (item != null)
                {
                    var x509Certificate = new X509Certificate2(item.getCertData().GetBytes());
                    certificates.Add(new CitizenCardCertificate()
                    {
                        Label = item.getLabel(),
                        ExpirationDateString = x509Certificate.GetExpirationDateString(),
                        KeyAlgorithm = x509Certificate.GetKeyAlgorithm(),
                        PublicKey = x509Certificate.GetPublicKeyString()
                    });

                    item.Dispose();
                }
            }

            citizen.Certificates = certificates;
        }

        public void ReadIDField(CitizenCardCitizen citizen)
        {
            // Without a cached ID, each of these eleven fields makes its own getEIDCard and getID
            // calls.
            citizen.Number = (eid ?? readerContext.getEIDCard().getID()).getCivilianIdNumber();
            citizen.CardNumber = (eid ?? readerContext.getEIDCard().getID()).getDocumentNumber();
            citizen.Nationality = (eid ?? readerContext.getEIDCard().getID()).getNationality();
            citizen.Genre = (eid ?? readerContext.getEIDCard().getID()).getGender();
            citizen.Country = (eid ?? readerContext.getEIDCard().getID()).getCountry();
            citizen.HealthSystemNumber = (eid ?? readerContext.getEIDCard().getID()).getHealthNumber();
            citizen.TaxNumber = (eid ?? readerContext.getEIDCard().getID()).getTaxNo();
            citizen.LastName = (eid ?? readerContext.getEIDCard().getID()).getSurname();
            citizen.FirstName = (eid ?? readerContext.getEIDCard().getID()).getGivenName();
            citizen.CardExpirationDate = (eid ?? readerContext.getEIDCard().getID()).getValidityEndDate();
            citizen.BirthDate = (eid ?? readerContext.getEIDCard().getID()).getDateOfBirth();
        }

        public void ReadAddress(CitizenCardCitizen citizen)
        {
            PTEID_Address pTEID_Address = null;
            uint remaining = 0u;
            // The address is read only after the PIN chosen by ADDR_PIN has been verified.
            PTEID_Pins pins = (card ?? readerContext.getEIDCard()).getPins();
            PTEID_Pin pinByPinRef = pins.getPinByPinRef(PTEID_Pin.ADDR_PIN);
            // verifyPin is called with an empty PIN string, and remaining is passed by reference
            // and not read afterwards. Only a true result leads to reading the address; otherwise
            // citizen.Address is left as it was.
            bool pinVerified = pinByPinRef.verifyPin("", ref remaining, true);           
               
            if (pinVerified)
            {
                pTEID_Address = (card ?? readerContext.getEIDCard()).getAddr();

                if (citizen.Address == null)
                {
                    citizen.Address = new CitizenCardAddress();
                }

                citizen.Address.Street = pTEID_Address.getStreetName();
                citizen.Address.StreetType = pTEID_Address.getStreetType();
                citizen.Address.District = pTEID_Address.getDistrict();
                citizen.Address.Building = pTEID_Address.getBuildingType();                
                citizen.Address.Country = pTEID_Address.getCountryCode();
                // A national address maps to "N"; anything else maps to "F".
                citizen.Address.Type = (pTEID_Address.isNationalAddress() ? "N" : "F");
                citizen.Address.Parish = pTEID_Address.getCivilParish();
                citizen.Address.Locality = pTEID_Address.getLocality();
                citizen.Address.Door = pTEID_Address.getDoorNo();
                citizen.Address.Floor = pTEID_Address.getFloor();
                citizen.Address.Side = pTEID_Address.getSide();
                citizen.Address.ZipCode1 = pTEID_Address.getZip4();
                citizen.Address.ZipCode2 = pTEID_Address.getZip3();
                // string.Join keeps empty parts, so a missing floor and side leave trailing
                // spaces. For example, "Rua", "Flores", "12", "", "" yields "Rua Flores 12  ".
                citizen.Address.FullAddress = string.Join(" ",
                    new string[] {
                        citizen.Address.StreetType, citizen.Address.Street, citizen.Address.Door,
                        citizen.Address.Floor, citizen.Address.Side
                    });
            }          

            // Each SDK object is released in its own try block, so one failed Dispose does not
            // stop the others.
            if (pinByPinRef != null)
            {
                try
                {
                    pinByPinRef.Dispose();
                }
                catch (Exception ex)
                {

                }
            }

            if (pins != null)
            {
                try
                {
                    pins.Dispose();
                }
                catch (Exception ex)
                {

                }
            }

            if (pTEID_Address != null)
            {
                try
                {
                    pTEID_Address.Dispose();
                }
                catch (Exception ex)
                {

                }
            }
        }

        public CitizenCardCitizen Read(bool getAddress, bool getOnlyCard = false)
        {
            var citizen = new CitizenCardCitizen();
            try
            {
                // The ID fields are always read; getOnlyCard skips the certificates, picture and
                // address.
                ReadIDField(citizen);

                if (!getOnlyCard)
                {
                    ReadCertificates(citizen);
                    ReadPicture(citizen);

                    if (getAddress)
                    {
                        ReadAddress(citizen);
                    }
                }

            }
            catch (Exception e)
            {
                // With getOnlyCard, the exception is swallowed and the partly filled citizen is
                // returned with the cache kept. Otherwise the cache is released and the exception
                // rethrown.
                if (!getOnlyCard)
                {
                    Dispose();
                    throw e;
                }
            }

            // With getOnlyCard the card and ID stay cached for later calls.
            if (!getOnlyCard)
            {
                Dispose();
            }

            return citizen;
        }

        public CitizenCardCitizen ReadSegments(bool getPicture, bool getAddress, bool getCertificates)
        {
            var citizen = new CitizenCardCitizen();
            try
            {
                // Refreshes the cache from the default reader, so readerContext must be set. The
                // Read* helpers below then use these objects.
                card = readerContext.getEIDCard();
                eid = card.getID();
                ReadIDField(citizen);
                // OperationResult is 0 for success, 1 for an address failure with its message
                // ("Code Undefined" when empty), and 2 when no card is present. Other exceptions
                // propagate.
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
                        citizen.OperationResult = 1;
                        citizen.ErrorCode = !string.IsNullOrWhiteSpace(e.Message) ? e.Message : "Code Undefined";
                    }
                }
            }
            catch (PTEID_ExNoCardPresent ex)
            {
                // A missing card becomes result 2 with a fixed message instead of an exception.
                citizen.OperationResult = 2;
                citizen.ErrorCode = "Cartão de Cidadão não presente. ErrorCode:-1104";
            }
            catch { throw; }
            finally
            {
                // Runs on every path, including when an exception propagates.
                Dispose();
            }

            return citizen;
        }

        /// <summary>
        /// Only the card handle is released and the cached card and ID are cleared; reader context
        /// and reader set stay referenced.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (card != null)
                {
                    card.Dispose();
                }
            }
            catch (Exception ex)
            {

            }

            // The fields are cleared even if card.Dispose throws, so later reads go through
            // readerContext again.
            card = null;
            eid = null;
        }
    }
}
