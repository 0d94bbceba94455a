/*
 * Runs one UDP listener that serves several networked NuxIO card readers, turning their card reads
 * into pending access readings and switching their gate relays. A single NuxIO object handles all
 * traffic. Each relay call first points it at one reader's IP, and relayLock keeps that
 * retarget-and-call pair together. Readers are registered with their IP and ID, so incoming reads
 * can be matched back to a device ID. StartServer must succeed before any read events are
 * delivered.
 */
using NuxIOAPI;
using Shared.AccessControl.Devices.DeviceModels.Innux;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Shared.AccessControl.Devices.DeviceModels.Nux
{
    /// <summary>
    /// Only one instance exists per process, reached through Instance, so every reader shares the
    /// same port and relay channel.
    /// </summary>
    public class ServerNuxIO
    {
        /// <summary>
        /// Default port, set on the shared NuxIO object when the instance is built.
        /// </summary>
        public const int PORT_NUMBER = 716;

        private static ServerNuxIO instance;
        /// <summary>
        /// Shared by all readers: DestinationAddress is reassigned before each relay call, so those
        /// calls go through relayLock.
        /// </summary>
        private NuxIO nuxIOTurnLine;
        private List<NuxIOReader> listOfReaders;
        private bool running;
        /// <summary>
        /// Held while setting DestinationAddress and issuing the relay command, so two threads
        /// cannot send a command to the wrong reader.
        /// </summary>
        private readonly object relayLock = new object();

        public bool Running
        {
            get { return running; }
            set { running = value; }
        }

        private List<string> readersIP;

        /// <summary>
        /// Built on first access and returned unchanged afterwards.
        /// </summary>
        public static ServerNuxIO Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ServerNuxIO();
                }

                return instance;
            }
        }

        private ServerNuxIO()
        {
            this.listOfReaders = new List<NuxIOReader>();
            this.nuxIOTurnLine = new NuxIOAPI.NuxIO();
            this.nuxIOTurnLine.PortNo = PORT_NUMBER;
            this.readersIP = new List<string>();

            this.running = false;
        }

        /// <summary>
        /// StartServer opens this same object, so set the port before starting.
        /// </summary>
        public void SetPortNumber(int port)
        {
            this.nuxIOTurnLine.PortNo = port;
        }

        public void StartServer()
        {
            var result = -1;

            if (!this.running)
            {
                try
                {
                    result = this.nuxIOTurnLine.Open();

                    // Open must return exactly 1 for the server to count as running. Otherwise
                    // running stays false and a later StartServer call tries again.
                    this.Running = (result == 1);
                }
                catch (Exception e)
                {
                    this.EventLogWriter("Erro ao iniciar servidor Innux UDP, porta: " + PORT_NUMBER + e.Message, false) ;
                }

                if (this.Running)
                {
                    // The read handler is attached only after a successful open, once however
                    // often the server is started again.
                    this.nuxIOTurnLine.ValueEnteredEvent -= InnuxTurnLine_ValueEnteredEvent;
                    this.nuxIOTurnLine.ValueEnteredEvent += InnuxTurnLine_ValueEnteredEvent;
                }
            }            
        }

        public void StopServer()
        {
            // On a failed Close the exception is logged and running stays true.
            if (this.running)
            {
                try
                {
                    this.nuxIOTurnLine.Close();
                    this.running = false;
                }
                catch (Exception)
                {
                    this.EventLogWriter("Erro ao fechar servidor NuxIO. ServerNuxIO.StopServer.", false);
                }
            }
        }

        private void InnuxTurnLine_ValueEnteredEvent(object sender, ValueEnteredEventArgs e)
        {
            // Only EM4102 read commands are acted on; every other event type is dropped.
            switch (e.Type)
            {
                case (int)NuxIOCommands.READ_DATA_COMMAND_EM4102:
                    HandleReadingData(e.IPAddress, e.Value);
                    break;

                default:
                    break;
            }
        }

        private void HandleReadingData(string readerIP, string value)
        {
            // Stays 0 if the lookup throws, and FindReaderID gives -1 for an unknown IP, so only
            // readers registered with a positive ID produce a reading.
            var readerID = 0;

            try
            {
                readerID = this.FindReaderID(readerIP);
            }
            catch(ArgumentException)
            {
                this.EventLogWriter("Erro no processamento de leitura de Identificador. ReaderNuxIO - parametro (IP) inexistente", false);
            }

            if (readerID > 0)
            {
                this.EventLogWriter("INNUX TURNLINE Leitura de ( " + readerID.ToString() + " ) valor de entrada ( " + value + " )", success: true);

                // Keeps only hex digits of either case, so a raw value "0A:1b-FF" becomes
                // "0A1bFF".
                string normalizedValue = removeNonHexCharacters(value);

                this.EventLogWriter("INNUX TURNLINE Leitura de ( " + readerID.ToString() + " ) valor normalizado ( " + normalizedValue + " )", success: true);
                // Queued as unprocessed with a fresh Guid and the local time, for other code to
                // consume.
                AccessControl.LstReadings.Add(new Reading() { Id = Guid.NewGuid(), Date = DateTime.Now, DeviceId = readerID, Identifier = normalizedValue, Processed = false });
            }
        }

        public int FindReaderID(string readerIP)
        {
            // Exact, case-sensitive IP match. If the same IP was registered twice, the first entry
            // wins.
            var foundReader = this.listOfReaders.Where(r => r.ReaderIP.Equals(readerIP)).FirstOrDefault();
            var result = -1;
            if (foundReader != null)
            {
                result = foundReader.ReaderID;
            }

            return result;
        }

        /// <summary>
        /// Builds a reader bound to this server and appends it with no duplicate check.
        /// </summary>
        public NuxIOReader AddReaderToList(string deviceIP, int deviceID, int deviceRelayTime)
        {
            NuxIOReader reader = new NuxIOReader(this);
            reader.ReaderIP = deviceIP;
            reader.ReaderID = deviceID;
            reader.ReaderRelayTime = deviceRelayTime;

            this.AddReaderToList(reader);

            return reader;
        }

        internal void AddReaderToList(NuxIOReader reader)
        {
            this.listOfReaders.Add(reader);
        }

        internal bool ResetReader(NuxIOReader reader)
        {
            lock (this.relayLock)
            {
                // Both relay commands below go to this reader's IP while the lock is held.
                this.nuxIOTurnLine.DestinationAddress = reader.ReaderIP;

                var resetGate1 = this.nuxIOTurnLine.SetRelay((int)NuxIOGate.GATE1, false);

                var resetGate2 = this.nuxIOTurnLine.SetRelay((int)NuxIOGate.GATE2, false);

                var sum = resetGate1 + resetGate2;
                // Success means the two result codes add up to twice NUXIO_OK.
                return sum == 2 * (int)NuxIOResultCodes.NUXIO_OK;
            }
        }


        public bool CheckReader(NuxIOReader reader)
        {
            var isGateOpen = false;
            var readerIP = reader.ReaderIP;

            lock (this.relayLock)
            {
                this.nuxIOTurnLine.DestinationAddress = readerIP;
                var checkResult = this.nuxIOTurnLine.CheckRelay((int)NuxIOGate.GATE1, ref isGateOpen);
                // Open records whether the CheckRelay call itself returned NUXIO_OK, and the
                // method returns that value.
                reader.Open = ((int)checkResult == (int)NuxIOResultCodes.NUXIO_OK);
            }

            return reader.Open;
        }

        internal void CheckReadersState()
        {
            // Starts the background task and returns at once without waiting for it.
            RefreshReaderState();
        }

        private Task RefreshReaderState()
        {
            return Task.Factory.StartNew(() =>
            {
                foreach (var reader in this.listOfReaders)
                {
                }
            });
        }

        internal bool OpenDoor(string readerIP, short gate, int time)
        {
            // time is passed on as the delay in milliseconds before the gate is switched off
            // again.
            return OpenGateWithDelay(readerIP: readerIP, gate: gate, delay: time);
        }

        private bool OpenGateWithDelay(string readerIP, int gate, int delay)
        {
            bool result;
            lock (this.relayLock)
            {
                this.nuxIOTurnLine.DestinationAddress = readerIP;
                // Turns the relay on for the given gate at the reader's IP.
                var resultState = this.nuxIOTurnLine.SetRelay(gate, true);

                result = (resultState == (int)NuxIOResultCodes.NUXIO_OK);
            }

            // The close is scheduled whatever the open returned, and it runs on another thread.
            // The method returns right after switching on, so with delay 3000 the relay goes off
            // about 3 s after this call returns.
            Delay(delay).ContinueWith((_) => { this.CloseGate(readerIP, gate); });

            return result;
        }

        /// Fecha o portão
        private void CloseGate(string readerIP, int gate)
        {
            var turnOnGate = false;

            // Switches the relay off under the same lock, re-pointing the shared object, because
            // other readers may have been addressed in the meantime.
            lock (this.relayLock)
            {
                this.nuxIOTurnLine.DestinationAddress = readerIP;
                var resultState = this.nuxIOTurnLine.SetRelay(gate, turnOnGate);
            }

        }

        public string removeNonHexCharacters(string input)
        {
            // Null or empty input yields an empty string rather than an exception, and that case
            // is logged below.
            String newString = string.IsNullOrEmpty(input) ? string.Empty : new string(input.Where(Uri.IsHexDigit).ToArray());

            if (string.IsNullOrEmpty(input))
            {
                this.EventLogWriter("INNUX TURNLINE Erro ao converter a mensagem de leitura de cartão para uma string válida.", false);
            }
            return newString;
        }

        /// Pausar durantes X milissegundos
        private Task Delay(int milliseconds)
        {
            // Blocks a pool thread for the full duration, so each open door holds one thread until
            // its gate closes.
            return Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(milliseconds);
            });
        }

        public void EventLogWriter(string msg, bool success)
        {
            // Every message goes to the shared AccessControl log list.
            AccessControl.LstLogMessages.Add(msg);
        }
    }
}
