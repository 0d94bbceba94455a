// Stand-in for eidpt.Pteid, the Portuguese citizen-card middleware wrapper. No card reader is
// attached: the card type is 0 (no card) and Init fails with PteidException, as with no reader.
using System;

namespace eidpt
{
    public class PteidException : Exception
    {
        public PteidException(string message) : base(message) { }
    }

    public class PteidId
    {
        public string cardNumber, numBI, nationality, sex, country, numSNS, numNIF, name, firstname, validityDate, birthDate;
    }

    public class PteidAddr
    {
        public string street, streettype, districtDesc, building, country, addrType, freguesiaDesc, locality, door, floor, side, cp4, cp3;
    }

    public class PteidPic
    {
        public byte[] picture;
    }

    public class PteidCertif
    {
        public byte[] certif;
        public string certifLabel;
    }

    public static class Pteid
    {
        private static bool initialised;

        public static int GetCardType()
        {
            return 0;
        }

        public static void Init(string readerName)
        {
            throw new PteidException("No citizen card reader attached.");
        }

        public static void SetSODChecking(int check)
        {
            Initialised();
        }

        public static PteidId GetID()
        {
            Initialised();
            return null;
        }

        public static PteidAddr GetAddr()
        {
            Initialised();
            return null;
        }

        public static PteidPic GetPic()
        {
            Initialised();
            return null;
        }

        public static PteidCertif[] GetCertificates()
        {
            Initialised();
            return null;
        }

        public static void Exit(int mode)
        {
            initialised = false;
        }

        /// <summary>
        /// Init always throws and never sets the flag, so every card read in this stub fails with
        /// PteidException, whereas the real middleware returns the card's data once Init has
        /// succeeded.
        /// </summary>
        private static void Initialised()
        {
            if (!initialised)
                throw new PteidException("Pteid.Init has not succeeded.");
        }
    }
}
