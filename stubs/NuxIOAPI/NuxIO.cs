// Stand-in for NuxIOAPI.NuxIO, the Innux NuxIO relay controller library. No controller is reached:
// relay states are kept per controller address on this object, and SimulateReading lets a program
// present an EM4102 card at a controller, raised as ValueEnteredEvent like a controller's message.
using System;
using System.Collections.Generic;

namespace NuxIOAPI
{
    public enum NuxIOCommands
    {
        READ_DATA_COMMAND_EM4102 = 1
    }

    public enum NuxIOGate
    {
        GATE1 = 1,
        GATE2 = 2
    }

    public enum NuxIOResultCodes
    {
        NUXIO_OK = 0,
        NUXIO_NOT_OPEN = 1
    }

    public class ValueEnteredEventArgs : EventArgs
    {
        public ValueEnteredEventArgs(int type, string ipAddress, string value)
        {
            Type = type;
            IPAddress = ipAddress;
            Value = value;
        }

        public int Type { get; }
        public string IPAddress { get; }
        public string Value { get; }
    }

    public class NuxIO
    {
        private static readonly List<NuxIO> opened = new List<NuxIO>();
        private readonly Dictionary<string, bool> relays = new Dictionary<string, bool>();

        public int PortNo { get; set; }

        public string DestinationAddress { get; set; }

        public event EventHandler<ValueEnteredEventArgs> ValueEnteredEvent;

        /// <summary>Starts listening on PortNo; 1 when open.</summary>
        public int Open()
        {
            lock (opened)
                if (!opened.Contains(this))
                    opened.Add(this);
            return 1;
        }

        public void Close()
        {
            lock (opened)
                opened.Remove(this);
        }

        public int SetRelay(int gate, bool on)
        {
            if (!IsOpen())
                return (int)NuxIOResultCodes.NUXIO_NOT_OPEN;
            relays[DestinationAddress + "/" + gate] = on;
            return (int)NuxIOResultCodes.NUXIO_OK;
        }

        public NuxIOResultCodes CheckRelay(int gate, ref bool isOn)
        {
            if (!IsOpen())
                return NuxIOResultCodes.NUXIO_NOT_OPEN;
            relays.TryGetValue(DestinationAddress + "/" + gate, out isOn);
            return NuxIOResultCodes.NUXIO_OK;
        }

        /// <summary>Presents an EM4102 card at the controller at ipAddress.</summary>
        public static void SimulateReading(string ipAddress, string cardValue)
        {
            List<NuxIO> links;
            lock (opened)
                links = new List<NuxIO>(opened);
            foreach (NuxIO link in links)
                link.ValueEnteredEvent?.Invoke(link, new ValueEnteredEventArgs((int)NuxIOCommands.READ_DATA_COMMAND_EM4102, ipAddress, cardValue));
        }

        private bool IsOpen()
        {
            lock (opened)
                return opened.Contains(this);
        }
    }
}
