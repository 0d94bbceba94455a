// Stand-in for ReaderB.StaticClassReaderB, the UHF RFID reader library. No reader is reached: ports
// are opened and closed by index, an inventory finds no tag in the field (result 1, no cards), and
// a written EPC is accepted. Return 0 is success; 48 is a communication error on a closed port.
using System.Collections.Generic;

namespace ReaderB
{
    /// <summary>
    /// Port indexes come from a counter that starts at 1 and are never reused. The other calls
    /// answer 48 for an index that is not open and ignore their other inputs. So
    /// GetReaderInformation fills in none of its outputs, where the library reports the reader's
    /// settings.
    /// </summary>
    public static class StaticClassReaderB
    {
        private static readonly HashSet<int> openPorts = new HashSet<int>();
        private static int nextIndex = 1;

        public static int OpenNetPort(int port, string ipAddress, ref byte comAddress, ref int portIndex)
        {
            lock (openPorts)
            {
                portIndex = nextIndex++;
                openPorts.Add(portIndex);
            }
            return 0;
        }

        public static int CloseNetPort(int portIndex)
        {
            lock (openPorts)
                openPorts.Remove(portIndex);
            return 0;
        }

        public static int AutoOpenComPort(ref int port, ref byte comAddress, byte baud, ref int portIndex)
        {
            return OpenNetPort(port, null, ref comAddress, ref portIndex);
        }

        public static int CloseSpecComPort(int portIndex)
        {
            return CloseNetPort(portIndex);
        }

        public static int GetReaderInformation(ref byte comAddress, byte[] versionInfo, ref byte readerType, ref byte trType, ref byte dmaxfre, ref byte dminfre, ref byte powerdBm, ref byte scanTime, ref byte ant, ref byte beepEn, ref byte outputRep, int portIndex)
        {
            return IsOpen(portIndex) ? 0 : 48;
        }

        public static int SetWorkMode(ref byte comAddress, byte mode, int portIndex)
        {
            return IsOpen(portIndex) ? 0 : 48;
        }

        public static int Inventory_G2(ref byte comAddress, byte ant, byte[] maskAdr, byte maskLen, byte[] maskData, byte maskFlag, byte adrTID, byte lenTID, byte tidFlag, byte[] epcList, ref byte target, ref int totalLen, ref int cardNum, int portIndex)
        {
            if (!IsOpen(portIndex))
                return 48;
            totalLen = 0;
            cardNum = 0;
            return 1;
        }

        public static int WriteData_G2(ref byte comAddress, byte[] epc, byte wNum, byte eNum, byte wordPtr, byte mem, byte[] writeData, byte[] password, byte maskMem, byte[] maskAdr, byte maskLen, byte[] maskData, ref int errorCode, int portIndex)
        {
            errorCode = 0;
            return IsOpen(portIndex) ? 0 : 48;
        }

        private static bool IsOpen(int portIndex)
        {
            lock (openPorts)
                return openPorts.Contains(portIndex);
        }
    }
}
