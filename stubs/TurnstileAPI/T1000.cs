// Stand-in for TurnstileAPI.T1000, the Innux T1000 turnstile controller library. No controller is
// reached: Open marks a controller address as open on this object, passages are answered with an
// acknowledgement, GetProperties with a state reply, and SimulateReading lets a program present a
// card at a controller's S1 or S2 reader, raised as ValueEnteredEvent like a controller's message.
using System;
using System.Collections.Generic;

namespace TurnstileAPI
{
    public enum eSENDTYPE
    {
        eSENDTYPE_S1_CONTENT,
        eSENDTYPE_S2_CONTENT,
        eSENDTYPE_RESPONSE_ACK,
        eSENDTYPE_STATE
    }

    public class ValueEnteredEventArgs : EventArgs
    {
        public ValueEnteredEventArgs(eSENDTYPE type, string ipAddress, string value)
        {
            Type = type;
            IPAddress = ipAddress;
            Value = value;
        }

        public eSENDTYPE Type { get; }
        public string IPAddress { get; }
        public string Value { get; }
    }

    public class T1000
    {
        private static readonly List<T1000> opened = new List<T1000>();
        private readonly HashSet<string> controllers = new HashSet<string>();

        public int PortNo { get; set; }

        public event EventHandler<ValueEnteredEventArgs> ValueEnteredEvent;

        /// <summary>Opens the link to the controller at ipAddress; 1 when open.</summary>
        public int Open(string ipAddress)
        {
            lock (opened)
            {
                controllers.Add(ipAddress);
                if (!opened.Contains(this))
                    opened.Add(this);
            }
            return 1;
        }

        public void Close()
        {
            lock (opened)
            {
                controllers.Clear();
                opened.Remove(this);
            }
        }

        public void GetProperties(string ipAddress)
        {
            if (controllers.Contains(ipAddress))
                Raise(eSENDTYPE.eSENDTYPE_STATE, ipAddress, string.Empty);
        }

        public void LeftPassage(string ipAddress, int passages, string message)
        {
            if (controllers.Contains(ipAddress))
                Raise(eSENDTYPE.eSENDTYPE_RESPONSE_ACK, ipAddress, "L" + passages);
        }

        public void RightPassage(string ipAddress, int passages, string message)
        {
            if (controllers.Contains(ipAddress))
                Raise(eSENDTYPE.eSENDTYPE_RESPONSE_ACK, ipAddress, "R" + passages);
        }

        /// <summary>
        /// Presents a card at the reader (S1 when secondReader is false, else S2) of the controller at
        /// ipAddress; every open link to that controller receives the reading.
        /// </summary>
        public static void SimulateReading(string ipAddress, string cardValue, bool secondReader = false)
        {
            List<T1000> links;
            lock (opened)
                links = opened.FindAll(t => t.controllers.Contains(ipAddress));
            foreach (T1000 link in links)
                link.Raise(secondReader ? eSENDTYPE.eSENDTYPE_S2_CONTENT : eSENDTYPE.eSENDTYPE_S1_CONTENT, ipAddress, cardValue);
        }

        private void Raise(eSENDTYPE type, string ipAddress, string value)
        {
            ValueEnteredEvent?.Invoke(this, new ValueEnteredEventArgs(type, ipAddress, value));
        }
    }
}
