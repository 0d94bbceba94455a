/*
 * Opens a reader through the ReaderB library, over TCP when IPV4 is set or over a COM port
 * otherwise, and puts it in work mode 0. It then starts a 10 ms timer whose handler runs
 * Inventory_G2 under portLock and walks the returned tag records. WriteIdentificador sets the
 * writing flag and stops the timer, retries WriteData_G2 to replace a tag's identifier, and
 * restarts polling afterwards. comAddress and comPortIndex are filled by the open calls and passed
 * to every later library call, so OpenReader must succeed before polling, writing or closing. All
 * messages go to the shared AccessControl.LstLogMessages list.
 */
using ReaderB;
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using System.Timers;

namespace Shared.AccessControl.Devices.DeviceModels
{
    /// <summary>
    /// Long-range tag reader on network or serial port, polled by a timer, which can also rewrite a
    /// tag's identifier.
    /// </summary>
    public class UHF28Reader : IAccessControlDevice
    {
        /// <summary>
        /// The timer is static, so a second instance replaces the timer started by the first.
        /// </summary>
        private static Timer readearTimer = null;
        /// <summary>
        /// Set only after the port has opened and work mode 0 has been accepted.
        /// </summary>
        private IDevice thisDevice = null;
        /// <summary>
        /// True while WriteIdentificador runs; the timer handler checks it once before taking
        /// portLock and again inside it.
        /// </summary>
        private bool writing = false;
        /// <summary>
        /// Guards the Inventory_G2 call and the setting of writing to true, so a write waits for
        /// any inventory already in progress to finish before it starts.
        /// </summary>
        private readonly object portLock = new object();

        /// <summary>
        /// Records which branch OpenReader took, so CloseReader calls the matching close function.
        /// </summary>
        private bool serial = false;
        /// <summary>
        /// Passed by reference to every library call, so the library may replace the address parsed
        /// from device.parameters.
        /// </summary>
        private byte comAddress = 0;
        /// <summary>
        /// Handle returned by the open call; every later library call passes it back.
        /// </summary>
        private int comPortIndex = 0;

        public bool OpenReader(IDevice device, Dictionary<int, string> lstConfiguration)
        {
            try
            {
                // These locals only receive GetReaderInformation output; their values are never
                // read afterwards.
                byte[] ATQ = new byte[2];
                byte AFI = 0, DSFID = 0;
                byte byBlk_Addr = 0, byBlk_Num = 0;
                byte Block_Security;
                byte byLockBit = 0;

                ATQ[0] = 0;
                ATQ[1] = 0;
                AFI = 0;
                DSFID = 0;
                byBlk_Addr = 0;
                byBlk_Num = 0;
                Block_Security = 0;
                byLockBit = 0;

                // The address is read as hex; with no parameters it defaults to FF.
                if (device.parameters == null) device.parameters = "FF";

                // Non-hex text, or a value above FF, throws here; the outer catch then logs the
                // error and returns false.
                comAddress = Convert.ToByte(device.parameters, 16); ;

                if (!string.IsNullOrWhiteSpace(device.IPV4))
                {
                    serial = false;
                    string[] ipLst = device.IPV4.Split(':');
                    int port;
                    // IPV4 may be "host" or "host:port"; without a port 27012 is used.
                    // Convert.ToInt16 limits the port to 32767.
                    if (ipLst.Length <= 1) port = 27012;
                    else port = Convert.ToInt16(ipLst[1]);

                    // On success comPortIndex receives the handle used by the later calls.
                    int result1 = StaticClassReaderB.OpenNetPort(port, ipLst[0], ref comAddress, ref comPortIndex);

                    if (result1 == 0)
                    {
                        int result = StaticClassReaderB.GetReaderInformation(ref comAddress, ATQ, ref DSFID, ref AFI, ref byBlk_Addr, ref byBlk_Num, ref Block_Security, ref byLockBit, ref Block_Security, ref Block_Security, ref Block_Security, comPortIndex);
                    }
                    // Results 53 (0x35) and 48 (0x30) count as failure. Any other nonzero result
                    // falls through and the open continues, so SetWorkMode below is the first
                    // check that always stops it.
                    if (result1 == 53 || result1 == 48)
                    {
                        EventLogWriter($"UHF 28 (OpenNetPort) TCPIP Error.", true);
                        StaticClassReaderB.CloseNetPort(comPortIndex);
                        return false;
                    }
                    else
                    {
                        if (comPortIndex == -1 && result1 == 48)
                        {
                            EventLogWriter($"UHF 28 (OpenNetPort) TCPIP Communication Error.", true);
                            return false;
                        }
                    }
                }
                else
                {
                    // Set before the port is opened, so a CloseReader issued after a failed
                    // SetWorkMode closes the COM handle.
                    serial = true;
                    // The port name must start with three characters before the number, e.g.
                    // "COM5" gives 5.
                    int port = Convert.ToInt16(device.port.Substring(3, device.port.Length - 3));
                    // Tries each setting from 6 down to 0 and stops at the first that opens and
                    // answers GetReaderInformation.
                    for (int x = 6; x >= 0; x--)
                    {
                        // Both port and comPortIndex are passed by reference, so each attempt may
                        // update them before the next value of x is tried.
                        int result1 = StaticClassReaderB.AutoOpenComPort(ref port, ref comAddress, Convert.ToByte(x), ref comPortIndex);
                        // A result of 53 stops the whole open at once, without trying the
                        // remaining settings.
                        if (result1 == 53)
                        {
                            EventLogWriter($"UHF 28 (AutoOpenComPort) Comm opened.", false);
                            StaticClassReaderB.CloseSpecComPort(comPortIndex);
                            return false;
                        }

                        // Any other nonzero result moves on to the next x. If all seven attempts
                        // fail, the loop ends without a break and SetWorkMode decides the outcome.
                        if (result1 == 0)
                        {
                            result1 = StaticClassReaderB.GetReaderInformation(ref comAddress, ATQ, ref DSFID, ref AFI, ref byBlk_Addr, ref byBlk_Num, ref Block_Security, ref byLockBit, ref Block_Security, ref Block_Security, ref Block_Security, comPortIndex);
                            if (result1 == 53 || result1 == 48)
                            {
                                EventLogWriter($"UHF 28 (AutoOpenComPort) Communication Error.", false);
                                StaticClassReaderB.CloseSpecComPort(comPortIndex);
                                return false;
                            }
                            else
                            {
                                if (comPortIndex == -1 && result1 == 48)
                                {
                                    EventLogWriter($"UHF 28 (OpenNetPort) TCPIP Communication Error.", true);
                                    return false;
                                }
                            }
                            // Leaves the loop with the working handle kept in comPortIndex.
                            break;
                        }
                    }
                }

                // Work mode 0 is set on whichever connection opened; a nonzero result closes it
                // and fails the open.
                int t = StaticClassReaderB.SetWorkMode(ref comAddress, (byte)0, comPortIndex);
                if (t != 0)
                {
                    CloseReader();
                    EventLogWriter($"UHF 28 (OpenReader) {GetReturnCodeDesc(t)}", true);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Conversion errors, such as a short device.port or a non-numeric port, end up
                // here; no timer is started in that case.
                EventLogWriter($"UHF 28 (OpenReader). Ex: {e.Message}", true);
                return false;
            }

            try
            {
                thisDevice = device;
                // Polls every 10 ms; the handler stops the timer while it works so calls do not
                // overlap.
                if (readearTimer != null)
                {
                    readearTimer.Stop();
                    readearTimer.Dispose();
                }
                // The new timer's handler is bound to this instance, so only the most recently
                // opened reader is polled. Elapsed fires on thread-pool threads.
                readearTimer = new Timer(10);
                readearTimer.Elapsed += readearTimer_Elapsed;
                readearTimer.Start();
            }
            catch
            {
            }

            return true;
        }

        //SERVICES
        private void readearTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // While a tag is being rewritten, polling is skipped; WriteIdentificador restarts the
            // timer when it ends.
            if (writing) return;

            // Stopping the timer before the library call keeps a slow inventory from overlapping
            // the next 10 ms tick.
            readearTimer.Stop();
            try
            {
                int CardNum1 = 0;
                int Totallen1 = 0;
                int EPClen, m;

                // Receives all tag records from one inventory; Totallen1 reports how many bytes
                // were used.
                byte[] daw3 = new byte[5000]; //Buffer
                string hexStr, temps;
                string s2;

                byte InAnt;
                byte[] MaskAdr = new byte[2];
                byte MaskLen;
                byte[] MaskData = new byte[100];
                byte MaskFlag;
                byte AdrTID;
                byte LenTID;
                byte TIDFlag;
                byte Target;
                // Fixed inventory arguments: InAnt 1, a mask of length 0 with MaskFlag 1, and TID
                // address, length and flag all 0.
                InAnt = 1;
                MaskAdr = HexStringToByteArray("0000");
                MaskLen = Convert.ToByte("00");
                MaskData = HexStringToByteArray("00");
                MaskFlag = 1;
                AdrTID = 0;
                LenTID = 0;
                TIDFlag = 0;
                Target = 0;


                int result1;
                lock (portLock)
                {
                    // writing can become true between the first check and taking the lock.
                    // Restarting the timer here keeps ticks coming, and each tick returns at the
                    // first check until the write clears the flag.
                    if (writing)
                    {
                        readearTimer.Start();
                        return;
                    }
                    result1 = StaticClassReaderB.Inventory_G2(ref comAddress, InAnt, MaskAdr, MaskLen, MaskData, MaskFlag, AdrTID, LenTID, TIDFlag, daw3, ref Target, ref Totallen1, ref CardNum1, comPortIndex);
                }

                // These codes (0x01-0x04 and 0xFB) are the ones whose buffer is parsed; any other
                // result is ignored until the next poll.
                if (result1 == 1 | result1 == 2 | result1 == 3 | result1 == 4 | result1 == 251)
                {
                    // Copying only Totallen1 bytes keeps hexStr limited to the valid records, with
                    // two hex digits per byte.
                    byte[] daw = new byte[Totallen1];
                    System.Array.Copy(daw3, daw, Totallen1);
                    hexStr = ByteArrayToHexString(daw);
                    m = 0;
                    // No tags were reported, so polling resumes without parsing.
                    if (CardNum1 == 0)
                    {
                        readearTimer.Start();
                        return;
                    }

                    s2 = Convert.ToString(Target, 2);

                    for (int i = 0; i < CardNum1; i++)
                    {
                        // Each tag record is one length byte followed by that many EPC bytes, so
                        // the hex offset skips the length byte: m*2+2.
                        EPClen = daw[m];
                        // Example: daw starts 0C followed by 12 bytes. EPClen is 12, temps is
                        // hexStr.Substring(2, 24), and m becomes 13, the start of the next record.
                        // A record that runs past the data makes Substring throw, and the catch
                        // ends the pass.
                        temps = hexStr.Substring(m * 2 + 2, EPClen * 2);
                        m = m + EPClen + 1;
                        if (temps.Length != EPClen * 2)
                        {
                            readearTimer.Start();
                            return;
                        }
                    }
                }
            }
            catch
            {
            }

            // Restarting on every path, including after an exception, keeps polling alive.
            readearTimer.Start();
        }

        public void CloseReader()
        {
            try
            {
                // The flag and the handle both come from OpenReader; an exception from either
                // close call is logged, not rethrown.
                if (serial)
                    StaticClassReaderB.CloseSpecComPort(comPortIndex);
                else
                    StaticClassReaderB.CloseNetPort(comPortIndex);
            }
            catch (Exception e)
            {
                EventLogWriter($"UHF 28 (CloseReader). Ex: {e.Message}", true);
            }
        }

        /// <summary>
        /// Door control, display messages and enrollment are not handled by this reader; each of
        /// these members returns false.
        /// </summary>
        public bool OpenDoor(IDevice device, char _Oppening_Type, string way)
        {
            return false;
        }

        //VISOR
        public bool SendMessage(IDevice device, string message, bool? backLight, short? line)
        {
            return false;
        }

        public bool EnrollFingerPrint(IDevice device, object card)
        {
            return false;
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Both identifiers are hex strings. The tag to rewrite is selected by its current
        /// identifier, oldIdentificador. OpenReader must have created the timer first, because Stop
        /// is called before the try block.
        /// </summary>
        public bool WriteIdentificador(string identificador, string oldIdentificador)
        {
            if (writing) return false;

            readearTimer.Stop();
            // Taking the lock makes the write wait for any Inventory_G2 call still holding it.
            lock (portLock)
            {
                writing = true;
            }

            try
            {
                int cardnum = 0;
                byte m = 0;
                byte WordPtr;
                byte WNum, ENum;
                byte[] MaskAdr = new byte[2];
                byte MaskMem = 0, MaskLen = 0;
                byte[] MaskData = new byte[100];
                byte[] PassWord = new byte[4];
                string EPC;
                string OldEPC;
                string Pc16 = "";
                // The PC word stores the identifier length in 16-bit words in bits 3 to 7 of its
                // first byte; a 24-hex-digit identifier is 6 words, 6<<3 = 0x30, giving "3000".
                Pc16 = Convert.ToString(((identificador.Length / 4) & 0x3f) << 3, 16).PadLeft(2, '0') + "00";
                // Example: a 24-digit old identifier gives ENum 6 and a 12-byte Ou_EPC.
                OldEPC = oldIdentificador;
                // Lengths assume hex strings whose length is a multiple of 4, one 16-bit word per
                // 4 digits.
                ENum = System.Convert.ToByte(OldEPC.Length / 4);
                byte[] Ou_EPC = new byte[ENum * 2];
                Ou_EPC = HexStringToByteArray(OldEPC);
                WordPtr = Convert.ToByte(1);
                m = Convert.ToByte("02", 16);
                PassWord = HexStringToByteArray("00000000");
                EPC = identificador;
                WNum = Convert.ToByte(EPC.Length / 4);
                byte[] UII = new byte[WNum * 2 + 1];
                UII = HexStringToByteArray(EPC);
                m = 1;
                // The write starts at word 1 and covers the PC word plus the identifier, hence one
                // word more than the identifier.
                WNum = Convert.ToByte((EPC.Length / 4) + 1);
                // Example: Pc16 "3000" plus a 24-digit identifier gives 28 hex digits, which is 14
                // bytes or 7 words, matching WNum.
                UII = HexStringToByteArray(Pc16 + EPC);


                int tryC = 0;
                // Up to 11 attempts 700 ms apart; tryC reaches 11 only when every attempt failed.
                do
                {
                    // Each attempt passes the same arguments; a nonzero result is logged with its
                    // description before the pause.
                    int result1 = StaticClassReaderB.WriteData_G2(ref comAddress, Ou_EPC, WNum, ENum, WordPtr, m, UII, PassWord, MaskMem, MaskAdr, MaskLen, MaskData, ref cardnum, comPortIndex);

                    if (result1 == 0)
                    {
                        break;
                    }
                    else
                    {
                        EventLogWriter($"UHF 28 (WriteData_G2) {GetReturnCodeDesc(result1)}", false);
                    }

                    tryC++;

                    System.Threading.Thread.Sleep(700);

                } while (tryC <= 10);

                // All 11 attempts failed; polling resumes and the caller gets false.
                if (tryC == 11)
                {
                    writing = false;
                    readearTimer.Start();
                    return false;
                }

                // On success the timer restarts before writing is cleared, so the first tick may
                // return at the writing check and polling resumes on the tick after.
                readearTimer.Start();
                writing = false;
                return true;
            }
            catch (Exception e)
            {
                // A FormatException from non-hex identifiers, or an OverflowException from a
                // length too large for a byte, lands here. The flag is cleared and polling is
                // restarted.
                EventLogWriter($"UHF 28 (CRevCodeMsg) Ex:{e.Message}", true);
                writing = false;
                readearTimer.Start();
                return false;
            }
        }

        /// <summary>
        /// Two uppercase hex digits per byte with no separators; for example, {0x0C, 0xAB} gives
        /// "0CAB". The capacity of three characters per byte only sizes the builder.
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Example: "0C AB" becomes {0x0C, 0xAB}. A non-hex pair throws FormatException to the
        /// caller.
        /// </summary>
        private byte[] HexStringToByteArray(string s)
        {
            // Spaces are ignored; an odd digit count leaves the last digit unread.
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Maps a library return code to text for the log. An unknown code gives an empty string,
        /// so the message ends right after the prefix.
        /// </summary>
        private string GetReturnCodeDesc(int cmdRet)
        {
            switch (cmdRet)
            {
                case 0x01: return "Return before Inventory finished";
                case 0x02: return "The Inventory-scan-time overflow";
                case 0x03: return "More Data";
                case 0x04: return "Reader module MCU is Full";
                case 0x05: return "Access Password Error";
                case 0x09: return "Destroy Password Error";
                case 0x0a: return "Destroy Password Error Cannot be Zero";
                case 0x0b: return "Tag Not Support the command";
                case 0x0c: return "Use the commmand,Access Password Cannot be Zero";
                case 0x0d: return "Tag is protected,cannot set it again";
                case 0x0e: return "Tag is unprotected,no need to reset it";
                case 0x10: return "There is some locked bytes,write fail";
                case 0x11: return "Can not lock it";
                case 0x12: return "Is locked,cannot lock it again";
                case 0x13: return "Parameter Save Fail,Can Use Before Power";
                case 0x14: return "Cannot adjust";
                case 0x15: return "Return before Inventory finished";
                case 0x16: return "Inventory-Scan-Time overflow";
                case 0x17: return "More Data";
                case 0x18: return "Reader module MCU is full";
                case 0x19: return "'Not Support Command Or AccessPassword Cannot be Zero";
                case 0xFA: return "Get Tag,Poor Communication,Inoperable";
                case 0xFB: return "No Tag Operable";
                case 0xFC: return "Tag Return ErrorCode";
                case 0xFD: return "Command length wrong";
                case 0xFE: return "Illegal command";
                case 0xFF: return "Parameter Error";
                case 0x30: return "Communication error";
                case 0x31: return "CRC checksummat error";
                case 0x32: return "Return data length error";
                case 0x33: return "Communication busy";
                case 0x34: return "Busy,command is being executed";
                case 0x35: return "ComPort Opened";
                case 0x36: return "ComPort Closed";
                case 0x37: return "Invalid Handle";
                case 0x38: return "Invalid Port";
                case 0xEE: return "Return Command Error";
                default: return "";
            }
        }

        /// <summary>
        /// Every message is appended to the shared log list whatever success says.
        /// </summary>
        public void EventLogWriter(string msg, Boolean success)
        {
            AccessControl.LstLogMessages.Add(msg);
        }
    }
}
