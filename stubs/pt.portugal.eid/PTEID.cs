// Stand-in for pt.portugal.eid (pteidlib), the Portuguese citizen-card SDK. One reader is attached
// and no card is ever in it: isCardPresent is false and getEIDCard throws PTEID_ExNoCardPresent.
// The card classes carry the members the callers read.
using System;

namespace pt.portugal.eid
{
    public delegate void PTEID_SetEventDelegate(int lRet, uint ulState, IntPtr callbackData);

    public class PTEID_Exception : Exception
    {
        public PTEID_Exception(string message) : base(message) { }
    }

    public class PTEID_ExNoCardPresent : PTEID_Exception
    {
        public PTEID_ExNoCardPresent() : base("No card present.") { }
    }

    public class PTEID_ReaderSet
    {
        private static readonly PTEID_ReaderSet set = new PTEID_ReaderSet();
        private readonly PTEID_ReaderContext reader = new PTEID_ReaderContext();

        public static void initSDK() { }

        public static PTEID_ReaderSet instance() => set;

        public uint readerCount() => 1;

        public PTEID_ReaderContext getReader() => reader;

        public PTEID_ReaderContext getReaderByNum(uint num)
        {
            if (num >= readerCount())
                throw new PTEID_Exception("No reader " + num + ".");
            return reader;
        }
    }

    public class PTEID_ReaderContext
    {
        public bool isCardPresent() => false;

        public PTEID_EIDCard getEIDCard()
        {
            throw new PTEID_ExNoCardPresent();
        }

        /// <summary>
        /// The callback is never stored or called, so card insertion and removal events never reach
        /// the caller; the SDK calls it when the reader's state changes.
        /// </summary>
        public void SetEventCallback(PTEID_SetEventDelegate callback, IntPtr callbackData)
        {
        }
    }

    public class PTEID_ByteArray : IDisposable
    {
        private readonly byte[] bytes;

        public PTEID_ByteArray(byte[] bytes) { this.bytes = bytes; }

        public byte[] GetBytes() => bytes;

        public void Dispose() { }
    }

    public class PTEID_Photo
    {
        private readonly PTEID_ByteArray photo;

        public PTEID_Photo(byte[] photo) { this.photo = new PTEID_ByteArray(photo); }

        public PTEID_ByteArray getphoto() => photo;
    }

    public class PTEID_Certificate : IDisposable
    {
        private readonly string label;
        private readonly byte[] data;

        public PTEID_Certificate(string label, byte[] data) { this.label = label; this.data = data; }

        public string getLabel() => label;

        public PTEID_ByteArray getCertData() => new PTEID_ByteArray(data);

        public void Dispose() { }
    }

    public class PTEID_Pin : IDisposable
    {
        public const uint ADDR_PIN = 131;

        /// <summary>
        /// Always returns false and leaves remaining unchanged, whatever PIN is given, and shows no
        /// dialog; the SDK checks the PIN against the card and returns true when it matches.
        /// </summary>
        public bool verifyPin(string pin, ref uint remaining, bool showDialog) => false;

        public void Dispose() { }
    }

    public class PTEID_Pins : IDisposable
    {
        public PTEID_Pin getPinByPinRef(uint pinRef) => new PTEID_Pin();

        public void Dispose() { }
    }

    public class PTEID_EId
    {
        public string CivilianIdNumber, DocumentNumber, Nationality, Gender, Country, HealthNumber, TaxNo, Surname, GivenName, ValidityEndDate, DateOfBirth;
        public byte[] Photo;

        public string getCivilianIdNumber() => CivilianIdNumber;
        public string getDocumentNumber() => DocumentNumber;
        public string getNationality() => Nationality;
        public string getGender() => Gender;
        public string getCountry() => Country;
        public string getHealthNumber() => HealthNumber;
        public string getTaxNo() => TaxNo;
        public string getSurname() => Surname;
        public string getGivenName() => GivenName;
        public string getValidityEndDate() => ValidityEndDate;
        public string getDateOfBirth() => DateOfBirth;
        public PTEID_Photo getPhotoObj() => new PTEID_Photo(Photo);
    }

    public class PTEID_Address : IDisposable
    {
        public string StreetName, StreetType, District, BuildingType, CountryCode, CivilParish, Locality, DoorNo, Floor, Side, Zip4, Zip3;
        public bool NationalAddress;

        public string getStreetName() => StreetName;
        public string getStreetType() => StreetType;
        public string getDistrict() => District;
        public string getBuildingType() => BuildingType;
        public string getCountryCode() => CountryCode;
        public bool isNationalAddress() => NationalAddress;
        public string getCivilParish() => CivilParish;
        public string getLocality() => Locality;
        public string getDoorNo() => DoorNo;
        public string getFloor() => Floor;
        public string getSide() => Side;
        public string getZip4() => Zip4;
        public string getZip3() => Zip3;

        public void Dispose() { }
    }

    public class PTEID_EIDCard : IDisposable
    {
        public PTEID_EId ID = new PTEID_EId();
        public PTEID_Address Address = new PTEID_Address();
        public PTEID_Certificate Root, CA, Signature, Authentication;

        public PTEID_EId getID() => ID;
        public PTEID_Certificate getRoot() => Root;
        public PTEID_Certificate getCA() => CA;
        public PTEID_Certificate getSignature() => Signature;
        public PTEID_Certificate getAuthentication() => Authentication;
        public PTEID_Pins getPins() => new PTEID_Pins();
        public PTEID_Address getAddr() => Address;

        public void Dispose() { }
    }
}
