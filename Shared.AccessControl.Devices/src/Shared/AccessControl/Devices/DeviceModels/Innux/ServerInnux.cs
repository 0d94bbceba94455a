/*
 * Runs one shared Innux turnstile server through a TurnstileAPI.T1000 object and turns its events
 * into access-control readings. Readers are kept in a list matched by IP and port (S1 or S2). When
 * the T1000 reports card content, the handler looks up the reader's ID, strips the value to hex
 * digits and appends a Reading to AccessControl.LstReadings. StartServer must succeed before any
 * event is handled, because the handler is attached only when Open returns 1. State checks send
 * GetProperties requests and rely on STATE events, which record the answering IP, drop it from
 * readersIP and signal eventInnux.
 */
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TurnstileAPI;

namespace Shared.AccessControl.Devices.DeviceModels.Innux
{
    public class ServerInnux
    {
        /// <summary>
        /// Created lazily on first access; every caller then shares the same T1000, reader list and
        /// pending-check state.
        /// </summary>
        public static ServerInnux Instance
        {
            get
            {
                if (instance == null)
                    instance = new ServerInnux();

                return instance;
            }
        }
        public bool Running { get => running; set => running = value; }

        public const string SOURCE = "e@SportCA";
        /// <summary>
        /// Default port given to the T1000 in the constructor; SetPortNumber can replace it before
        /// the server is opened.
        /// </summary>
        public const int PORT_NUMBER = 717;
        /// <summary>
        /// Static and auto-resetting, so one STATE event releases one waiting CheckReader call and
        /// then resets.
        /// </summary>
        static AutoResetEvent eventInnux = new AutoResetEvent(false);
        private static ServerInnux instance = null;
        private List<InnuxReader> listOfReaders;
        private TurnstileAPI.T1000 innuxTurnStyle = null;
        private bool running;
        /// <summary>
        /// Holds the IP of the last STATE response, which CheckReader compares against the reader
        /// it asked about.
        /// </summary>
        private string readerIPEmCheck = null;
        /// <summary>
        /// IPs still waiting for a STATE reply during CheckReadersState; the event handler removes
        /// each IP as it answers.
        /// </summary>
        private List<string> readersIP;
        private ServerInnux()
        {
            listOfReaders = new List<InnuxReader>();
            innuxTurnStyle = new TurnstileAPI.T1000();
            innuxTurnStyle.PortNo = PORT_NUMBER;
            readersIP = new List<string>();
        }

        public void SetPortNumber(int port)
        {
            innuxTurnStyle.PortNo = port;
        }

        public void StartServer(IDevice device)
        {
            string readerIP = device.IPV4;
            int valor = -1;
            if (!string.IsNullOrEmpty(readerIP))
            {
                try
                {
                    valor = innuxTurnStyle.Open(readerIP);

                    // Running becomes true only when Open returns 1; any other result or an
                    // exception leaves the previous value.
                    Running = (valor == 1);
                }
                catch (Exception e)
                {
                    EventLogWriter("Erro ao iniciar servidor Innux UDP, porta: " + PORT_NUMBER + e.Message, false);
                }
            }
            if (Running)
            {
                // Removing before adding keeps a single subscription when StartServer runs more
                // than once, so one event is never handled twice.
                innuxTurnStyle.ValueEnteredEvent -= InnuxTurnStyle_ValueEnteredEvent;
                innuxTurnStyle.ValueEnteredEvent += InnuxTurnStyle_ValueEnteredEvent;
            }
        }
        public void StopServer()
        {
            if (running)
            {
                try
                {
                    innuxTurnStyle.Close();
                    // Cleared only after Close succeeds; if Close throws, Running stays true.
                    running = false;
                }
                catch (Exception)
                {
                    EventLogWriter("Erro ao fechar servidor Innux. ServerInnux.StopServer.", false);
                }
            }
        }

        private void InnuxTurnStyle_ValueEnteredEvent(object sender, ValueEnteredEventArgs e)
        {
            switch (e.Type)
            {
                case eSENDTYPE.eSENDTYPE_S1_CONTENT:
                    {
                        HandleReadingData(InnuxReader.Port.S1, e.IPAddress, e.Value);
                        break;
                    }
                case eSENDTYPE.eSENDTYPE_S2_CONTENT:
                    {
                        HandleReadingData(InnuxReader.Port.S2, e.IPAddress, e.Value);
                        break;
                    }
                case eSENDTYPE.eSENDTYPE_RESPONSE_ACK:
                    {
                        break;
                    }
                case eSENDTYPE.eSENDTYPE_STATE:
                    {

                        // Feeds both check paths: CheckReader reads readerIPEmCheck after the
                        // signal, and RefreshReadersState treats any IP left in readersIP as not
                        // answering.
                        readerIPEmCheck = e.IPAddress;
                        readersIP.Remove(readerIPEmCheck);
                        eventInnux.Set();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void HandleReadingData(InnuxReader.Port readerPort, string readerIP, string value)
        {
            int deviceID = 0;
            try
            {
                // FindReaderID returns -1 for an unknown IP and port pair, and a failed lookup
                // leaves 0. The deviceID > 0 test below rejects both, as well as a reader
                // registered with ID 0.
                deviceID = FindReaderID(readerIP, readerPort);
            }
            catch (ArgumentException)
            {
                EventLogWriter("Erro no processamento de leitura de Identificador. InnuxReader - parametro (port) inválido. Corretos: {S1, S2}.", false);
            }

            if (deviceID > 0)
            {
                EventLogWriter("INNUX TURNSTYLE Leitura de ( " + deviceID + " ) valor de entrada ( " + value + " )", true);

                Guid transactionId = Guid.NewGuid();

                // For example, "12:AB-cd" becomes "12ABcd".
                string uid = removeNonHexCharacters(value);
                EventLogWriter("INNUX TURNSTYLE Leitura de ( " + deviceID + " ) valor normalizado ( " + uid + " )", true);
                AccessControl.LstReadings.Add(new Reading() { Id = transactionId, Date = DateTime.Now, DeviceId = deviceID, Identifier = uid, Processed = false });
            }
            else
            {
                EventLogWriter("INNUX TURNSTYLE HandleReadingData error - deviceID não encontrado", false);
            }
        }

        private InnuxReader.Port GetReaderPort(string strData)
        {
            // S1 is tested first, so a string holding both names is taken as S1.
            if (strData.Contains(InnuxReader.Port.S1.ToString()))
            {
                return InnuxReader.Port.S1;
            }
            else if (strData.Contains(InnuxReader.Port.S2.ToString()))
            {
                return InnuxReader.Port.S2;
            }
            else
            {
                throw new ArgumentException("Erro ao converter strData para InnuxReader Port. Parametro de porta inválido. Corretos: {S1, S2}");
            }
        }

        public InnuxReader AddReaderToList(IDevice reader)
        {
            // Casting through object throws InvalidCastException when reader.device is not an
            // InnuxReader.
            InnuxReader innuxReader = (InnuxReader)(object)reader.device;
            listOfReaders.Add(innuxReader);
            return innuxReader;
        }
        public void AddReaderToList(InnuxReader reader)
        {
            listOfReaders.Add(reader);
        }
        public void RemoveReaderFromList(IDevice reader)
        {
            listOfReaders.Remove((InnuxReader)(object)reader.device);
        }
        public void RemoveReaderFromList(InnuxReader reader)
        {
            listOfReaders.Remove(reader);
        }

        public InnuxReader FindReader(string readerIP, string readerPort)
        {
            // The port is compared by its enum name as an exact, case-sensitive string, such as
            // "S1".
            return listOfReaders.Where(r => r.ReaderIP.Equals(readerIP) && r.ReaderPort.ToString().Equals(readerPort)).FirstOrDefault();
        }
        public int FindReaderID(string readerIP, InnuxReader.Port readerPort)
        {
            // With duplicate IP and port entries, the first registered reader's ID is returned.
            InnuxReader reader = listOfReaders.Where(r => r.ReaderIP.Equals(readerIP) && r.ReaderPort.Equals(readerPort)).FirstOrDefault();

            int readerID = -1;
            if (reader != null)
                readerID = reader.ReaderID;

            return readerID;
        }
        internal InnuxReader AddReaderToList(string deviceIP, string devicePort, int deviceID)
        {
            InnuxReader reader = new InnuxReader(this);
            reader.ReaderIP = deviceIP;
            reader.ReaderID = deviceID;
            // An invalid port still lets the reader be added, flagged with ParametersOK = false
            // and left on the enum's default port.
            SetReaderPort(reader, devicePort);
            AddReaderToList(reader);
            return reader;
        }
        private bool SetReaderPort(InnuxReader reader, string devicePort)
        {
            bool ok = true;

            // Upper-casing makes the match case-insensitive, so "s2" selects S2.
            if (devicePort.ToUpperInvariant().Equals(InnuxReader.Port.S1.ToString()))
            {
                reader.ReaderPort = InnuxReader.Port.S1;
            }
            else if (devicePort.ToUpperInvariant().Equals(InnuxReader.Port.S2.ToString()))
            {
                reader.ReaderPort = InnuxReader.Port.S2;
            }
            else
            {
                reader.ParametersOK = ok = false;
                EventLogWriter("Device ( " + reader.ReaderID + " ) não foi inicializado corretamente, parametro inválido. Corretos: {S1, S2}.", false);
            }
            return ok;
        }
        private InnuxReader.Port ConvertStringToInnuxPort(string readerPort)
        {
            try
            {
                // Enum.Parse also accepts numeric strings such as "7", which yield an undefined
                // value. IsDefined rejects those, and every failure surfaces as an
                // ArgumentException.
                var innuxReaderPort = (InnuxReader.Port)Enum.Parse(typeof(InnuxReader.Port), readerPort);
                if (Enum.IsDefined(typeof(InnuxReader.Port), innuxReaderPort))
                {
                    return innuxReaderPort;
                }
                else
                {
                    throw new ArgumentException("Parametro de porta inválido. Corretos: {S1, S2}");
                }
            }
            catch (Exception)
            {
                throw new ArgumentException("Parametro de porta inválido. Corretos: {S1, S2}");
            }
        }

        public bool CheckReader(InnuxReader reader)
        {
            bool on = false;
            innuxTurnStyle.GetProperties(reader.ReaderIP);
            // Waits up to 3 seconds. A timeout, or a STATE reply from another IP, leaves
            // readerIPEmCheck unmatched and the result false.
            eventInnux.WaitOne(3 * 1000);
            if (reader.ReaderIP.Equals(readerIPEmCheck))
            {
                reader.Open = on = true;
            }
            // Reset so a later call cannot match a stale reply.
            readerIPEmCheck = string.Empty;
            return on;
        }

        public void CheckReadersState()
        {

            // Every reader is first marked open. Only readers whose IP does not answer in time are
            // closed later by RefreshReadersState.
            listOfReaders.ForEach(c => { c.Open = true; });

            readersIP.Clear();

            foreach (var reader in listOfReaders)
            {
                // Builds a distinct IP list, so a device serving both S1 and S2 is queried once
                // and both readers share the outcome.
                if (!(readersIP.Contains(reader.ReaderIP)))
                {
                    readersIP.Add(reader.ReaderIP);
                }
            }

            // A copy is enumerated because the event handler can remove items from readersIP while
            // the requests are being sent.
            foreach (var item in readersIP.ToList())
            {
                innuxTurnStyle.GetProperties(item);
            }

            // Returns at once. After about 2 seconds, any IP still unanswered has its readers
            // marked closed.
            Delay(2000)
            .ContinueWith((_) =>
            {
                RefreshReadersState();
            });


        }

        private void RefreshReadersState()
        {
            if (readersIP.Count > 0)
            {
                listOfReaders.Where(r => readersIP.Contains(r.ReaderIP)).ToList().ForEach(c => { c.Open = false; });
            }
        }

        internal void OpenDoor(string readerIP, short rele)
        {
            // Relay 0 opens the left passage and relay 1 the right; any other value does nothing.
            if (rele == 0)
            {
                OpenLeft(readerIP);
            }
            else if (rele == 1)
            {
                OpenRight(readerIP);
            }
        }

        public void OpenLeft(InnuxReader reader)
        {
            innuxTurnStyle.LeftPassage(reader.ReaderIP, 1, "");
        }
        public void OpenLeft(string destIP)
        {
            innuxTurnStyle.LeftPassage(destIP, 1, "");
        }

        public void OpenRight(InnuxReader reader)
        {
            innuxTurnStyle.RightPassage(reader.ReaderIP, 1, "");
        }
        public void OpenRight(string destIP)
        {
            innuxTurnStyle.RightPassage(destIP, 1, "");
        }

        private string removeNonHexCharacters(string input)
        {
            // Null gives an empty string. Both null and empty input are logged as errors.
            string returnValue = input == null ? string.Empty : Regex.Replace(input, @"[^0-9a-fA-F]+", string.Empty);
            if (string.IsNullOrEmpty(input))
            {
                EventLogWriter("INNUX TURNSTYLE Erro ao converter a mensagem de leitura de cartão para uma string válida.", false);
            }

            return returnValue;
        }

        public void EventLogWriter(string msg, bool success)
        {
            // The success flag is ignored; every message goes to the same list.
            AccessControl.LstLogMessages.Add(msg);
        }
        /// <summary>
        /// Thread.Sleep inside StartNew holds a thread-pool thread for the whole delay.
        /// </summary>
        private Task Delay(int milliseconds) => Task.Factory.StartNew(() => Thread.Sleep(milliseconds));
    }
}
