/*
 * Wraps a serial-port card reader as an access-control device. OpenReader builds and opens the
 * port from the device's settings, and each DataReceived event then reads the buffered text, drops
 * a repeat of the same identifier within five seconds, and adds a Reading to the shared
 * AccessControl.LstReadings list. SendMessage writes display text line by line through the port of
 * the reader held in device.device. Log messages go to AccessControl.LstLogMessages. OpenReader
 * must succeed before data events or SendMessage can work, and CloseReader closes the port.
 */
using Shared.AccessControl.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Shared.AccessControl.Devices.DeviceModels
{
    public class ReadersSerialPort : IAccessControlDevice
    {
        private SerialPort _serialPort1;
        public Device Device { get; set; }
        private DateTime _lastReading = DateTime.Now;
        /// <summary>
        /// Identifier of the last accepted reading, before any acronym conversion; it is null until
        /// the first reading, so that reading skips the repeat check.
        /// </summary>
        private string _lastIdentifier;
        private bool _acronymModeEnabled;

        public ReadersSerialPort()
        {
        }

        public bool OpenReader(IDevice device, Dictionary<int, string> lstConfiguration)
        {
            // The cast sits outside the try, so a non-Device argument throws to the caller instead
            // of returning false.
            Device = (Device)device;
            
            try
            {
                // The nullable baudrate, databits and stopBits are read with .Value, so a missing
                // setting throws here and the catch returns false with errorMessage set.
                _serialPort1 = new SerialPort(device.port, device.baudrate.Value, Parity.None, device.databits.Value, (StopBits)device.stopBits.Value);
                _serialPort1.DataReceived += new SerialDataReceivedEventHandler(_serialPort1_DataReceived);
                _serialPort1.ErrorReceived += new SerialErrorReceivedEventHandler(_serialPort1_ErrorReceived);
                _serialPort1.PinChanged += new SerialPinChangedEventHandler(_serialPort1_PinChanged);
                _serialPort1.Handshake = Handshake.None;
                _serialPort1.ReadTimeout = 2000; // Time before a time-out occurs when a read operation does not finish (in milliseconds).

                _serialPort1.WriteTimeout = 500; // Time before a time-out occurs when a write operation does not finish (in milliseconds).

                _serialPort1.DtrEnable = true;
                _serialPort1.RtsEnable = true;

                _serialPort1.Open();
                EventLogWriter($"Serial port reader {device.port} opened", true);
            }
            catch (Exception e)
            {
                EventLogWriter($"Serial port reader  {device.port} {e.Message}", false);
                device.errorMessage = $"Erro na abertura da porta {device.port}";
                return false;
            }
            return true;
        }

        private void _serialPort1_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        private void _serialPort1_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        public bool OpenDoor(IDevice device, char _Oppening_Type, string way)
        {
            return false;
        }

        public void CloseReader()
        {
            // The null-conditional call does nothing when OpenReader never created a port.
            _serialPort1?.Close();
        }

        public bool SendMessage(IDevice device, string message, bool? backLight, short? line)
        {
            byte numlinhas = 3;
            byte numcar = 20;

            string[] linhas = message.Split('#');

            try
            {
                // Each '#'-separated part becomes one display line, numbered from 1; with
                // numlinhas 3 and numcar 20, part "Hello" for parameters 5 is sent as "#05L103"
                // followed by "Hello" padded right to 20 characters.
                for (byte i = 1; i <= linhas.Length; i++)
                {
                    if (numlinhas <= 0)
                        (device.device as ReadersSerialPort)._serialPort1.Write("#" + Convert.ToByte(device.parameters).ToString("00") + "D" + i.ToString() + string.Format("{0,-" + (numcar + 2).ToString() + "}", linhas[i - 1]));
                    else
                        (device.device as ReadersSerialPort)._serialPort1.Write("#" + Convert.ToByte(device.parameters).ToString("00") + "L" + i.ToString() + numlinhas.ToString("X2") + string.Format("{0,-" + numcar.ToString() + "}", linhas[i - 1]));
                }
            }
            catch
            {
                // Any exception ends the loop and returns false, for example a device.device that
                // is not a ReadersSerialPort or a parameters value that does not fit in a byte;
                // lines already written stay sent.
                return false;
            }

            return true;
        }


        public bool EnrollFingerPrint(IDevice device, object card)
        {
            return false;
        }

        public void Dispose()
        {

        }

        private void _serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                SerialPort sp = (SerialPort)sender;
                // The event runs on another thread once bytes arrive; the pause lets the rest of
                // the tag's data reach the buffer so ReadExisting returns it in one piece.
                Thread.Sleep(200);
                string _Identifier = sp.ReadExisting();
                _Identifier = StringUtilities.RemoveSpecialCharacters(_Identifier);

                //Controlo para impedir mais do que 1 leitura da mesma etiqueta em tempos muito curtos
                try
                {
                    // A reading is dropped only when the same cleaned identifier arrives less than
                    // 5 seconds after the last accepted one; a different identifier, or a repeat
                    // after 5 seconds, is accepted and restarts the window.
                    if (_lastIdentifier != null)
                    {
                        TimeSpan Difference = DateTime.Now.Subtract(_lastReading);
                        if (Difference.TotalSeconds < 5)
                        {
                            if (_lastIdentifier == _Identifier)
                            {
                                return;
                            }
                        }
                    }
                }
                catch { }

                // Empty results, such as data made only of special characters, are dropped without
                // touching the repeat state.
                if (!string.IsNullOrEmpty(_Identifier))
                {
                    _lastReading = DateTime.Now;
                    _lastIdentifier = _Identifier;
                    // The stored identifier stays unconverted, so the repeat check compares raw
                    // values.
                    if (_acronymModeEnabled) _Identifier = Acronym.convert(_Identifier);
                    AccessControl.LstReadings.Add(new Reading() { Id = Guid.NewGuid(), Date = DateTime.Now, Device = this.Device, Identifier = _Identifier, Processed = false });
                }
            }
            catch
            {

            }
        }
        public void EventLogWriter(string msg, bool success)
        {
            AccessControl.LstLogMessages.Add(msg);
        }
    }
}
