// Replacement for the USB / virtual-COM serial library (QuaretiaUSBCOM): carries the bytes over TCP to the display stand-in at QUARETIA_DISPLAY (host:port). Not the vendor's library.
using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace QuaretiaUSBCOM
{
    public class CommunicationPort : IDisposable
    {
        public volatile bool disposed;
        private readonly string portName;
        private readonly int baudRate;
        private readonly Parity parity;
        private TcpClient client;

        public CommunicationPort(string portName, int baudRate, Parity parity)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.parity = parity;
        }

        public bool IsOpen
        {
            get { return client != null && client.Connected; }
        }

        public int ReadTimeout { get; set; } = SerialPort.InfiniteTimeout;

        public void Open()
        {
            Close();
            string address = Environment.GetEnvironmentVariable("QUARETIA_DISPLAY");
            if (string.IsNullOrEmpty(address))
            {
                address = "127.0.0.1:7788";
            }
            int colon = address.LastIndexOf(':');
            var c = new TcpClient();
            try
            {
                if (c.ConnectAsync(address.Substring(0, colon), int.Parse(address.Substring(colon + 1))).Wait(1000) && c.Connected)
                {
                    c.NoDelay = true;
                    client = c;
                    return;
                }
            }
            catch (Exception)
            {
            }
            c.Close();
        }

        public void Close()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        public void Dispose()
        {
            Close();
            disposed = true;
        }

        public byte ReadByte()
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            Socket socket = client.Client;
            var buffer = new byte[1];
            if (!socket.Poll(ReadTimeout < 0 ? -1 : ReadTimeout * 1000, SelectMode.SelectRead) || socket.Receive(buffer) == 0)
            {
                throw new TimeoutException("The operation has timed out.");
            }
            return buffer[0];
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
            client.GetStream().Write(buffer, offset, count);
        }

        public static string comPortNumber(string name)
        {
            Match m = Regex.Match(name, "COM[1-9][0-9]?[0-9]?");
            return m.Success ? m.Value : name;
        }
    }
}
