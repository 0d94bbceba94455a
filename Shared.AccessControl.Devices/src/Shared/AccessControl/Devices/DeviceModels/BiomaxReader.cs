/*
 * Drives networked terminals through BIOKSPdll and turns their keypad, UART and fingerprint
 * callbacks into Reading entries in AccessControl.LstReadings. OpenReader keeps one terminal per
 * IP address in a static list and adds a node for each logical device registered against it.
 * Callbacks identify the sending node by its uiAppId and uiNodeId. Relay and display commands find
 * the terminal and node by device id. FIM16 replies are imported into the terminal's FPData and
 * then either identified through NSearch or, during a two-sample enrollment, added to its
 * database. Because all state is static, OpenReader must run for a device before any other call,
 * and CloseReader closes every terminal at once.
 */
using prBIOKSPdll;
using Shared.AccessControl.Interfaces;
using Shared.Utils;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using static Shared.AccessControl.Devices.DeviceModels.Constants;

namespace Shared.AccessControl.Devices.DeviceModels {
    /// <summary>
    /// Instances keep no fields of their own, and every member works on the static lists. Any
    /// instance therefore sees the same terminals, and OpenDoor can reach the data through
    /// device.device.
    /// </summary>
    public class BiomaxReader : IAccessControlDevice, IDisposable {
        /// <summary>
        /// Static, so a configuration passed to any OpenReader call replaces it for all instances.
        /// OnKey reads key 3000 from it as the length of a keypad code.
        /// </summary>
        public static Dictionary<int, string> LstConfigurations = new Dictionary<int, string>();

        /// <summary>
        /// Holds one entry per terminal IP address. Each entry owns the nodes and Device objects
        /// registered against that address.
        /// </summary>
        private static List<BioKSPDevice> _lstBioKSP = new List<BioKSPDevice>();

        /// <summary>
        /// Used only as the file path when NSDK_AddFIR saves the NSearch database after adding a
        /// template.
        /// </summary>
        private static string _fingerBD = string.Empty;

        #region Methods
        /// <summary>
        /// Opens the terminal at the device's IPV4 (one BIOKSPdll per address, shared by its
        /// nodes), wires the terminal's events to this class's handlers and registers the device
        /// as a node on port device.port. The parameters ACRMODE and HEXDECMODE switch on the
        /// identifier conversions.
        /// </summary>
        public bool OpenReader(IDevice device, Dictionary<int, string> configuration) {
            // A null configuration keeps the dictionary already in place.
            LstConfigurations = configuration ?? LstConfigurations;
            try {
                // A second device at an IP that is already open only adds a node. The handlers are
                // wired once per terminal, so each event runs them once, however many nodes share
                // the address.
                BioKSPDevice _BioKSP = FindReader(device.IPV4);
                if (_BioKSP == null) {
                    BIOKSPdll _BioDevice = new BIOKSPdll();
                    // A nonzero code is logged by MakeError, which has text only for codes 1, 2,
                    // 3, 10, 11 and 255.
                    byte _Error = _BioDevice.OpenPortTCP(device.IPV4);
                    if (_Error != 0) {
                        MakeError(_Error, "OpenPortTCP");
                        return false;
                    }
                    _BioDevice.AnsSwitchRelay += BIODevice_AnsSwitchRelay;
                    _BioDevice.OnStatusRelay += BIODevice_OnStatusRelay;
                    _BioDevice.OnKey += BIODevice_OnKey;
                    _BioDevice.AnsInputUART += ReadersBiomax_AnsInputUART;
                    _BioDevice.OnTrack += ReadersBiomax_OnTrack;
                    _BioKSP = new BioKSPDevice() { DeviceID = device.id, IPAddress = device.IPV4, BIONode = new List<BioKSPNode>(), LstDevices = new List<Device>(), BIODevice = _BioDevice };
                    _lstBioKSP.Add(_BioKSP);
                }
                // Upper-casing makes the flags case-insensitive, and Contains matches substrings.
                // For example "acrmode;hexdecmode" turns on both conversions in AnsInputUART.
                string _parameters = (device.parameters ?? string.Empty).ToUpper();
                _BioKSP.BIONode.Add(new BioKSPNode() {
                    deviceID = device.id,
                    reader = device.port,
                    acronymModeEnabled = _parameters.Contains(ACRONYM_MODE),
                    hexToDecEnabled = _parameters.Contains(HEXDEC_MODE)
                });
                // An IDevice that is not a Device makes this cast throw, and the catch below logs
                // the error and returns false.
                _BioKSP.LstDevices.Add((Device)device);
            }
            catch (Exception e) {
                this.EventLogWriter("Biomax-2 (OpenReader) ex: " + e.Message, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opening type 'A' switches the relay on, 'F' switches it off, and 'T' fires a timed
        /// pulse. Any other type sends nothing and returns true. False comes back from a library
        /// exception, a nonzero final error, or any other exception, such as a missing reader or
        /// node.
        /// </summary>
        public bool OpenDoor(IDevice device, char _Oppening_Type, string way) {
            byte _Error = 0;
            byte _try;
            bool isIn = false;
            BIOKSPdll _BioDevice;
            BioKSPNode _BioDeviceNode;

            try {
                // Both lookups search by device id across all terminals. An unregistered device
                // makes the first one return null, and the dereference throws into the outer
                // catch, which returns false.
                _BioDevice = ((BiomaxReader)device.device).FindReader(device.id).BIODevice;
                _BioDeviceNode = ((BiomaxReader)device.device).FindReaderNode(device.id);
                if (_BioDeviceNode != null) {
                    try {
                        // A way of "S" in any case selects rele2 instead of rele. If evaluating
                        // rele2 throws, the empty catch leaves rele selected.
                        if (!string.IsNullOrWhiteSpace(way) && way.ToUpper().Equals("S")) {
                            if ((byte)device.rele2 >= 0) {
                                isIn = true;
                            }
                        }
                    }
                    catch { }
                    switch (_Oppening_Type) {
                        case 'A':
                            // Tries up to five times, waiting 500 ms after each failure, and stops
                            // at the first zero result. After five failures the last error reaches
                            // the check below.
                            _try = 5;
                            while (_try > 0) {
                                try {
                                    _Error = _BioDevice.SwitchRelay(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, isIn ? (byte)device.rele2 : (byte)device.rele, true);
                                    if (_Error == 0)
                                        _try = 0;
                                    else {
                                        Thread.Sleep(500);
                                        _try--;
                                    }
                                }
                                catch (Exception e) {
                                    this.EventLogWriter(e.Message, true);
                                    return false;
                                }
                            }
                            break;
                        case 'F':
                            // Has no early exit, so it always sends the command five times and
                            // sleeps 500 ms after each one, about 2.5 s in all. Only the fifth
                            // result is checked.
                            _try = 5;
                            while (_try > 0) {
                                try {
                                    _Error = _BioDevice.SwitchRelay(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, isIn ? (byte)device.rele2 : (byte)device.rele, false);
                                    Thread.Sleep(500);
                                    _try--;
                                }
                                catch (Exception e) {
                                    this.EventLogWriter(e.Message, true);
                                    return false;
                                }
                            }
                            break;
                        case 'T':
                            // Uses releTime as the pulse argument when it is positive, otherwise
                            // 5. Retries up to five times with no delay.
                            _try = 5;
                            while (_try > 0) {
                                try {
                                    // activar pulso
                                    _Error = _BioDevice.ActivateRelay(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, isIn ? (byte)device.rele2 : (byte)device.rele, device.releTime > 0 ? (byte)device.releTime : (byte)5);
                                    if (_Error == 0)
                                        _try = 0;
                                    else {
                                        _try--;
                                    }
                                }
                                catch (Exception e) {
                                    this.EventLogWriter(e.Message, true);
                                    return false;
                                }
                            }
                            break;
                    }
                }

                // Only the error from the last attempt is judged. An opening type other than 'A',
                // 'F' or 'T' leaves it at 0.
                if (_Error != 0) {
                    MakeError(_Error, "WriteDisplay2");
                    return false;
                }
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Closes every terminal known to any instance. If one ClosePort throws, the loop stops and
        /// Clear is skipped, so the list keeps its entries.
        /// </summary>
        public void CloseReader() {
            try {
                foreach (BioKSPDevice _BioKSP in _lstBioKSP) {
                    _BioKSP.BIODevice.ClosePort();
                }
                _lstBioKSP.Clear();
            }
            catch (Exception e) {
                this.EventLogWriter("Biomax-2 (ClosePort) ex: " + e.Message, true);
            }
        }

        /// <summary>
        /// Returns false only when WriteDisplay2 reports an error. Any exception, including a null
        /// backLight, is swallowed and true comes back.
        /// </summary>
        public bool SendMessage(IDevice device, string message, bool? backLight, short? line) {
            try {
                byte _Error = 0;

                BIOKSPdll _BioDevice = ((BiomaxReader)device.device).FindReader(device.id).BIODevice;
                BioKSPNode _BioDeviceNode = ((BiomaxReader)device.device).FindReaderNode(device.id);

                // The fourth WriteDisplay2 argument is 100 with backlight requested and 0 without.
                if (backLight.Value)
                    _Error = _BioDevice.WriteDisplay2(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, message, 100, 0);
                else
                    _Error = _BioDevice.WriteDisplay2(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, message, 0, 0);

                if (_Error != 0) {
                    MakeError(_Error, "WriteDisplay2");
                    return false;
                }
                // Runs after any successful write, whatever backLight was.
                _BioDevice.SwitchBacklight(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId, true);
            }
            catch { }

            return true;
        }

        /// <summary>
        /// Only marks the node and asks the terminal for a first sample. The samples arrive later
        /// through ReadersBiomax_AnsInputUART, which finishes the enrollment. Lookup failures are
        /// not caught here and reach the caller.
        /// </summary>
        public bool EnrollFingerPrint(IDevice device, object card) {
            BIOKSPdll _BioDevice = ((BiomaxReader)device.device).FindReader(device.id).BIODevice;
            BioKSPNode _BioDeviceNode = ((BiomaxReader)device.device).FindReaderNode(device.id);
            // While enroll is true, FIM16 replies are kept as enrollment samples instead of being
            // identified, and card is the id the finished template is stored under.
            _BioDeviceNode.enroll = true;
            _BioDeviceNode.card = card;
            return EnrollFingerPrintOnDevice(_BioDevice, _BioDeviceNode, false);
        }

        private void BIODevice_AnsSwitchRelay(ref byte uiAppId, ref byte uiNodeId) { }

        private void BIODevice_OnStatusRelay(ref byte uiAppId, ref byte uiNodeId, ref byte NumRelay, ref byte Status) { }

        private void BIODevice_OnKey(ref byte uiAppId, ref byte uiNodeId, ref string key) {
            try {
                // This overload uses First, so key events from an unknown uiAppId and uiNodeId
                // pair throw into the empty catch at the end.
                BioKSPNode _returnDevice = FindReader(uiAppId, uiNodeId);
                BIOKSPdll _BioDevice = FindReader(_returnDevice.deviceID).BIODevice;
                // Picks the Device object registered under the node's device id. That object
                // becomes the Reading's Device.
                Device _device = FindReader(_returnDevice.deviceID).LstDevices.FirstOrDefault(p => p.id == _returnDevice.deviceID);

                /* -- Keyboard {0-9} {A,B}
                 *  A - OK
                 *  B - CANCEL   */
                if (_returnDevice != null) {
                    Device _devices = null;
                    // B clears the buffer. A submits it. Any other key is appended.
                    if (key == "B") {
                        _returnDevice.keyboardReading = "";
                    }
                    else if (key != "A") {
                        // Compares the Seconds component of the gap since the previous key with
                        // 10. Above that, the buffer starts again from this key.
                        if (Math.Abs(_returnDevice.lastKeyboardReadig.Subtract(DateTime.Now).Seconds) > 10) {
                            _returnDevice.keyboardReading = "";
                        }

                        _returnDevice.keyboardReading += key;
                        _returnDevice.lastKeyboardReadig = DateTime.Now;
                        string message = "";
                        // Produces one asterisk per typed character, so a buffer of "123" shows as
                        // "***".
                        foreach (char c in _returnDevice.keyboardReading) {
                            message += "*";
                        }
                        // Shows the typed code, masked, on the display of the device's reader.
                        SendMessage(FindReader(_returnDevice.deviceID), message, true);
                    }

                    string _readLenght;
                    int _lnLenght;
                    // A missing or non-numeric key 3000 leaves the length at 0.
                    LstConfigurations.TryGetValue(3000, out _readLenght);
                    int.TryParse(_readLenght, out _lnLenght);
                    // With length 4, typing 1, 2, 3 and 4 submits "1234" on the fourth key without
                    // A. Pressing A after "12" submits "12" early. Either way the buffer is then
                    // cleared.
                    if (((key == "A" && _returnDevice.keyboardReading.Length > 0) || (_returnDevice.keyboardReading.Length >= _lnLenght))) {
                        AccessControl.LstReadings.Add(new Reading() {
                            Id = Guid.NewGuid(),
                            Date = DateTime.Now,
                            Device = _device,
                            Identifier = _returnDevice.keyboardReading.RemoveSpecialCharacters(),
                            Processed = false
                        });
                        _returnDevice.keyboardReading = "";
                    }
                    else if (key == "A") {
                        if (!(_returnDevice.enroll ?? false)) {
                            FindReader(_returnDevice.deviceID).BIODevice.OutputUART(uiAppId, uiNodeId, 1, "FIM16", "");
                        }
                    }
                }
            }
            catch { }
        }

        private void ReadersBiomax_AnsInputUART(ref byte uiAppId, ref byte uiNodeId, ref byte NumUART, ref string Ins, ref string Data) {
            try {
                // Prefers the node whose reader equals the UART number as text, such as a node
                // opened on port "1" for NumUART 1. It falls back to any node with the same ids.
                BioKSPNode _device = FindReader(uiAppId, uiNodeId, NumUART.ToString());
                BIOKSPdll _BioDevice = FindReader(_device.deviceID).BIODevice;
                BioKSPDevice device = FindReader(_device.deviceID);
                Device _devices = device.LstDevices.FirstOrDefault(p => p.id == _device.deviceID);

                // Empty data adds no reading. The node gets a HotReset and the event is logged.
                if (string.IsNullOrWhiteSpace(Data)) {
                    Reset(_BioDevice, _device);
                    this.EventLogWriter("Biomax-2 (AnsInputUART) Leitura de (" + uiAppId.ToString() + "-" + uiNodeId.ToString() + "-" + NumUART.ToString() + ") Identificador vazio...", false);
                    return;
                }

                if (_device != null) {
                    try {
                        // Drops a repeat when the Seconds component of the time since the last
                        // card reading is below 5 and lastIdentifier equals the raw Data.
                        if (_device.lastReading != null) {
                            TimeSpan _sec = DateTime.Now.Subtract(_device.lastReading);

                            if (_sec.Seconds < 5 && _device.lastIdentifier == Data) {
                                return;
                            }
                        }
                    }
                    catch { }

                    // The header is characters 0 to 7 and the size field is characters 9 to 16.
                    // Data too short for either leaves it empty through the caught exception.
                    string rHeader = string.Empty;
                    try {
                        rHeader = Data.Substring(0, 8);
                    }
                    catch { }

                    string rSize = string.Empty;
                    try {
                        rSize = Data.Substring(9, 8);
                    }
                    catch { }

                    // Only a FIM16 reply with an all-zero header is treated as fingerprint data.
                    // Everything else goes down the card path below.
                    if (Ins == "FIM16" && rHeader == "00000000") {
                        if (rSize == "00000001") {
                            // The template is everything from index 17 onward. Its length is
                            // checked later in NDSK_BioMaxFP2NSearchFP, which accepts only 800 or
                            // 808 characters.
                            string sUserFP1 = Data.Substring(17, Data.Length - 17);

                            // Enrollment uses two passes. The first sample is stored and a second
                            // sample is requested. The second sample is imported together with the
                            // first, the imported template is added to the fingerprint database
                            // under the node's card, and enrolling then ends.
                            if (_device.enroll.GetValueOrDefault(false)) {
                                if (string.IsNullOrWhiteSpace(_device.fingerPrint1)) {
                                    _device.fingerPrint1 = sUserFP1;
                                    // finger2 is true here, so the stored first sample survives
                                    // while a second one is requested.
                                    EnrollFingerPrintOnDevice(_BioDevice, _device, true);
                                }
                                else {
                                    string sUserFIR = string.Empty;
                                    // Imports both samples together and stores the result under
                                    // the node's card converted to int.
                                    if (NDSK_BioMaxFP2NSearchFP(device, _device.fingerPrint1, sUserFP1, ref sUserFIR) == 0)
                                        NSDK_AddFIR(device, ref sUserFIR, Convert.ToInt32((object)_device.card));

                                    // Runs whether or not the import and add succeeded, so the
                                    // node always leaves enrollment after the second sample.
                                    _device.enroll = false;
                                }
                            }
                            else {
                                // Imports the single sample and identifies it at security level
                                // NORMAL. The returned user id becomes the Reading's identifier.
                                string sUserFIR = string.Empty;
                                if (NDSK_BioMaxFP2NSearchFP(device, sUserFP1, null, ref sUserFIR) == 0) {
                                    string usrIdentifier = NDSK_IdentifyUser(device, ref sUserFIR, NBioAPI_FIR_SECURITY_LEVEL_NORMAL).RemoveSpecialCharacters();

                                    AccessControl.LstReadings.Add(new Reading() {
                                        Id = Guid.NewGuid(),
                                        Date = DateTime.Now,
                                        Device = _devices,
                                        Identifier = usrIdentifier,
                                        Processed = false
                                    });
                                }
                            }
                        }
                        else {
                            return;
                        }
                    }
                    else {
                        // Order matters: special characters are stripped first, then the acronym
                        // conversion runs, then the hex conversion runs on that result.
                        string hexValue = Data.RemoveSpecialCharacters();
                        string identifier = _device.acronymModeEnabled ? Acronym.convert(hexValue) : hexValue;
                        // An 8-character value is parsed whole, and any other length loses its
                        // first two characters first. "00A1B2C3" or "FF00A1B2C3" both give
                        // 0xA1B2C3 = 10597059, padded to "0010597059". A value shorter than 2
                        // characters throws and is logged.
                        identifier = _device.hexToDecEnabled ? long.Parse(identifier.Length == 8 ? identifier : identifier.Substring(2, identifier.Length - 2), System.Globalization.NumberStyles.HexNumber).ToString("0000000000") : identifier;

                        // These fields are set only on this card path, so fingerprint readings
                        // never take part in the duplicate window above.
                        _device.lastReading = DateTime.Now;
                        _device.lastIdentifier = identifier;
                        AccessControl.LstReadings.Add(new Reading() {
                            Id = Guid.NewGuid(),
                            Date = DateTime.Now,
                            Device = _devices,
                            Identifier = identifier,
                            Processed = false
                        });
                    }
                }
            }
            catch (Exception e) {
                this.EventLogWriter("Biomax-2 (ReadersBiomax_AnsInputUART) (" + uiAppId.ToString() + "-" + uiNodeId.ToString() + "-" + NumUART.ToString() + ")" + e.Message, true);
            }
        }

        private void ReadersBiomax_OnTrack(ref byte uiAppId, ref byte uiNodeId, ref string Track) {
            try {
                // Returns the first character as text when it is one of the TTL characters,
                // otherwise an empty string. An empty Track throws on First and is logged.
                string _virtualPort = ResolveTTLPort(Track.First());
                BioKSPNode _device = FindReader(uiAppId, uiNodeId, _virtualPort);

                if (_device != null) {
                    try {
                        if (_device.lastReading != null) {
                            TimeSpan _sec = DateTime.Now.Subtract(_device.lastReading);

                            if (_sec.Seconds < 5 && _device.lastIdentifier == Track.RemoveSpecialCharacters()) {
                                return;
                            }
                        }
                    }
                    catch { }

                    // Only updates the duplicate-suppression fields and adds no Reading.
                    _device.lastReading = DateTime.Now;
                    _device.lastIdentifier = Track.RemoveSpecialCharacters();
                }
            }
            catch (Exception e) {
                this.EventLogWriter("Biomax-2 (ReadersBiomax_OnTrack) (" + uiAppId.ToString() + "-" + uiNodeId.ToString() + ")" + e.Message, true);
            }
        }

        /// <summary>
        /// Always targets the node registered under the terminal's DeviceID, the device that opened
        /// the connection, whichever node caused the call. Exceptions are swallowed and true is
        /// returned.
        /// </summary>
        private bool SendMessage(BioKSPDevice bioDevice, string _Message, bool _BackLight) {
            try {
                byte _Error = 0;

                // The fourth argument is 100 with backlight requested and 0 without, as in the
                // public overload.
                if (_BackLight)
                    _Error = bioDevice.BIODevice.WriteDisplay2(bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiAppId, bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiNodeId, _Message, 100, 0);
                else
                    _Error = bioDevice.BIODevice.WriteDisplay2(bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiAppId, bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiNodeId, _Message, 0, 0);

                if (_Error != 0) {
                    MakeError(_Error, "WriteDisplay2");
                    return false;
                }
                bioDevice.BIODevice.SwitchBacklight(bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiAppId, bioDevice.BIONode.FirstOrDefault(p => p.deviceID == bioDevice.DeviceID).uiNodeId, true);
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Always returns true. Whether the request worked shows only in the later FIM16 reply.
        /// </summary>
        private bool EnrollFingerPrintOnDevice(BIOKSPdll bioDevice, BioKSPNode bioDeviceNode, bool finger2) {
            BioKSPDevice _Device = FindReader(bioDeviceNode.deviceID);

            // On a first pass the old sample is cleared, so the next FIM16 reply is stored as the
            // first sample rather than paired with a stale one.
            if (!finger2)
                bioDeviceNode.fingerPrint1 = string.Empty;

            // Sends FIM16 on UART 1 of the node. ReadersBiomax_AnsInputUART handles the reply.
            bioDevice.OutputUART(bioDeviceNode.uiAppId, bioDeviceNode.uiNodeId, 1, "FIM16", "");

            return true;
        }
        #endregion

        #region Internal methods ( could be in a utilities class )

        /// <summary>
        /// Finds the terminal and node through the device's own BiomaxReader and sends HotReset. A
        /// nonzero result is logged and false is returned.
        /// </summary>
        private bool Reset(IDevice devices) {
            byte? _Error = 0;
            BIOKSPdll bioDevice = ((BiomaxReader)devices.device).FindReader(devices.id)?.BIODevice;
            BioKSPNode _BioDeviceNode = ((BiomaxReader)devices.device).FindReaderNode(devices.id);

            _Error = bioDevice?.HotReset(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId);
            if (_Error != 0) {
                MakeError(_Error.Value, "HotReset");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Used by ReadersBiomax_AnsInputUART when a reply carries no data. A nonzero result is
        /// logged and false is returned.
        /// </summary>
        private bool Reset(BIOKSPdll _BioDevice, BioKSPNode _BioDeviceNode) {
            byte _Error = 0;

            _Error = _BioDevice.HotReset(_BioDeviceNode.uiAppId, _BioDeviceNode.uiNodeId);
            if (_Error != 0) {
                MakeError(_Error, "HotReset");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The three accepted characters come from Constants. For example a track starting with "*"
        /// gives "*", and one starting with a digit gives an empty string.
        /// </summary>
        private string ResolveTTLPort(char v) {
            string _returnValue = string.Empty;

            List<char> lstTTLChar = new List<char> {
                TTL,
                TTL_0,
                TTL_1
            };

            if (lstTTLChar.Contains(v)) {
                _returnValue = v.ToString();
            }
            return _returnValue;
        }

        /// <summary>
        /// Returns the first terminal opened at that address, or null.
        /// </summary>
        private BioKSPDevice FindReader(string IPAddress) => _lstBioKSP.Where(p => p.IPAddress == IPAddress)
                                                                       .FirstOrDefault();

        /// <summary>
        /// First throws InvalidOperationException when no terminal holds the pair, instead of
        /// returning null. Callers depend on their own catch blocks.
        /// </summary>
        private BioKSPNode FindReader(byte uiAppId, byte uiNodeId) {
            BioKSPDevice _device = _lstBioKSP.Where(p => p.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId).FirstOrDefault() != null).First();

            if (_device == null) {
                return null;
            }

            return _device.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId).FirstOrDefault();
        }

        /// <summary>
        /// Matching runs in two stages. An exact match on ids plus reader wins, and otherwise the
        /// first node with the same ids is used. With nodes on readers "1" and "2" sharing ids,
        /// UART 3 gets the first of them.
        /// </summary>
        private BioKSPNode FindReader(byte uiAppId, byte uiNodeId, string Reader) {
            BioKSPDevice _device = _lstBioKSP.Where(
                p => p.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId && o.reader == Reader)
                              .FirstOrDefault() != null
            ).FirstOrDefault();

            // This fallback uses First, so it throws when no terminal holds the pair at all.
            if (_device == null) {
                _device = _lstBioKSP.Where(
                    p => p.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId)
                                  .FirstOrDefault() != null
                ).First();
            }

            // Searches again inside the chosen terminal, because the terminal may have been found
            // only through the fallback.
            BioKSPNode _node = _device?.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId && o.reader == Reader).FirstOrDefault();

            if (_node == null) {
                _node = _device?.BIONode.Where(o => o.uiAppId == uiAppId && o.uiNodeId == uiNodeId)
                                       .FirstOrDefault();
            }

            return _node;
        }

        /// <summary>
        /// Returns null when no terminal holds the device. Otherwise it returns the first node with
        /// that device id.
        /// </summary>
        private BioKSPNode FindReaderNode(int DeviceID) {
            // Searches every registered reader for the node bound to the device.
            BioKSPDevice _device = FindReader(DeviceID);
            if (_device == null) {
                return null;
            }

            return _device.BIONode.Where(o => o.deviceID == DeviceID).FirstOrDefault();
        }

        /// <summary>
        /// If the same device id was registered at two addresses, the terminal opened first wins.
        /// </summary>
        private BioKSPDevice FindReader(int DeviceID) => _lstBioKSP.Where(p => p.BIONode.Where(o => o.deviceID == DeviceID).FirstOrDefault() != null)
                                                                     .FirstOrDefault();

        /// <summary>
        /// Builds the text word by word with a space after each word. Any exception ends the work
        /// and the text built so far is returned. On success the result is cut to 39 characters.
        /// </summary>
        private string MakeMsgString(string message) {
            string _returnMessage = string.Empty;
            try {
                string[] _splittedMsg = message.Split(' ');
                int i = 0;
                for (; _returnMessage.Length < 20 || i + 1 > _splittedMsg.Length; _returnMessage += _splittedMsg[i] + " ", i++) {
                    if ((_returnMessage + _splittedMsg[i] + 1.ToString()).Length > 20) {
                        break;
                    }
                }

                bool append = false;
                while (_returnMessage.Length < 20) {
                    if (!append) {
                        _returnMessage = " " + _returnMessage;
                    }
                    else {
                        _returnMessage += " ";
                    }

                    append = !append;
                }

                for (; i < _splittedMsg.Length; i++) {
                    _returnMessage += _splittedMsg[i] + " ";
                }

                append = false;
                while (_returnMessage.Length < 40) {
                    if (!append) {
                        _returnMessage = " " + _returnMessage;
                    }
                    else {
                        _returnMessage += " ";
                    }

                    append = !append;
                }

                // Padding has already brought the text to at least 40 characters, so this cut
                // cannot fail.
                _returnMessage = _returnMessage.Substring(0, 39);
            }
            catch { }
            return _returnMessage;
        }

        /// <summary>
        /// Logs a fixed message for codes 1, 2, 3, 10, 11 and 255, each prefixed with the function
        /// name and code. Other codes log nothing, though callers still treat them as failures.
        /// </summary>
        private void MakeError(byte _Error, string _Function) {
            switch (_Error) {
                case 1:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") Não se abriu o porto.", false);
                    break;
                case 2:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") Não se estabeleceu a electrónica.", false);
                    break;
                case 3:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") A electrónica não admite a instrução.", false);
                    break;
                case 10:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") Chamada cancelada. Operação em curso.", false);
                    break;
                case 11:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") Nº de relé inválido.", false);
                    break;
                case 255:
                    this.EventLogWriter("Biomax2 (" + _Function + " " + _Error.ToString() + ") Outros erros.", false);
                    break;
                default:
                    break;
            }
        }

        /* ~~~~~~~~~~~~~ Biosup 2 methods ~~~~~~~~~~~~~~ */
        private byte NDSK_BioMaxFP2NSearchFP(BioKSPDevice bioDevice, string sUserFP1, string sUserFP2, ref string sUserFIR) {
            int ipos;
            byte _Error = 0;

            object arFP1 = null, arFP2 = null;

            int iExportType = 0;
            int iExportPurpose = 2;
            int iExportQuality = 5;

            int iDataType = 0;
            int iDataLength = 0;

            // A second sample must have the same length as the first, so an 800-character sample
            // cannot be paired with an 808-character one.
            if (!string.IsNullOrWhiteSpace(sUserFP2) && sUserFP1.Length != sUserFP2.Length) {
                _Error = 1;
            }

            if (_Error == 0) {
                // The sample length chooses the import quality: 800 characters gives 5 and 808
                // gives 7.
                switch (sUserFP1.Length) {
                    case 800:
                        iExportQuality = 5;
                        break;
                    case 808:
                        iExportQuality = 7;
                        break;
                    default:
                        _Error = 1;
                        break;
                }
            }

            if (_Error == 0) {
                arFP1 = sUserFP1.GetBytes(out ipos);

                if (!string.IsNullOrWhiteSpace(sUserFP2)) {
                    arFP2 = sUserFP2.GetBytes(out ipos);
                }

                // The data length passed to Import comes from the first sample alone, which the
                // length check above keeps equal to the second.
                iDataLength = ((byte[])arFP1).Length;

                iDataType = 1;

                // Without a second sample, Type.Missing is passed in its place.
                if (!string.IsNullOrWhiteSpace(sUserFP2)) {
                    bioDevice.FPData.Import(iDataType, iExportType, iExportPurpose, iExportQuality, iDataLength, arFP1, arFP2);
                }
                else {
                    bioDevice.FPData.Import(iDataType, iExportType, iExportPurpose, iExportQuality, iDataLength, arFP1, System.Type.Missing);
                }

                // On an import error the node's display shows the failure text.
                if (bioDevice.FPData.ErrorCode != NBioAPIERROR_NONE) {
                    SendMessage(bioDevice, "Falha na importação dos dados biométricos", true);
                    _Error = 2;
                }
                else {
                    sUserFIR = bioDevice.FPData.TextEncodeFIR;
                }
            }
            return _Error;
        }

        /// <summary>
        /// Returns an empty string for an empty FIR, when NSearch reports an error or when an
        /// exception is thrown. Otherwise it returns NSearch's UserID as text.
        /// </summary>
        private string NDSK_IdentifyUser(BioKSPDevice bioDevice, ref string sUserFIR, int iSecurity) {
            string sUserID = "";

            try {
                if (sUserFIR != "") {
                    BioKSPNode _Device = FindReaderNode(bioDevice.DeviceID);
                    //Identificação do utilizador de acordo com o padrão FIR

                    bioDevice.NSearch.IdentifyUser(sUserFIR, iSecurity);
                    // On an error the display is overwritten with a single space.
                    if (bioDevice.NSearch.ErrorCode != NBioAPIERROR_NONE)
                        SendMessage(bioDevice, " ", true);
                    else
                        sUserID = bioDevice.NSearch.UserID.ToString();
                }
            }
            catch { }

            return sUserID;
        }

        /// <summary>
        /// Returns 2 when the template already matches a stored user, 1 when AddFIR fails, and 0
        /// after adding and saving. The database file is saved only on that last path.
        /// </summary>
        private byte NSDK_AddFIR(BioKSPDevice bioDevice, ref string sUserFIR, int iUserID) {
            string sMessage = string.Empty;

            string sUserID = NDSK_IdentifyUser(bioDevice, ref sUserFIR, NBioAPI_FIR_SECURITY_LEVEL_NORMAL);
            if (string.IsNullOrWhiteSpace(sUserID))  //Não existe
            {
                //Adição de dados biométricos à base de dados de utilizador
                bioDevice.NSearch.AddFIR(sUserFIR, iUserID);
                // A failed AddFIR returns 1 before the save, so the file is written only after a
                // successful add.
                if (bioDevice.NSearch.ErrorCode != NBioAPIERROR_NONE) {
                    return 1;
                }
                else {
                    bioDevice.NSearch.SaveDBToFile(_fingerBD);
                }
            }
            else {
                return 2;
            }

            return 0;
        }
        /* ~~~~~~~~~~~~~ Biosup 2 methods ~~~~~~~~~~~~~~ */

        public void EventLogWriter(string msg, bool success) {
            // All messages go to the shared AccessControl.LstLogMessages, whatever the success
            // flag says.
            AccessControl.LstLogMessages.Add(msg);
        }

        /// <summary>
        /// Releases nothing. Only CloseReader closes the terminals.
        /// </summary>
        public void Dispose() {

        }
        #endregion
    }
}
