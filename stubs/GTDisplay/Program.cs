// GT display stand-in (a device stand-in, not the display maker's firmware): listens on 127.0.0.1, prints every
// chunk it receives as hex and answers the firmware-version and memory-switch-read queries of shared/protocol.md.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GTDisplay
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 7788;
            string firmware = args.Length > 1 ? args[1] : "1.20";
            byte[] version = Encoding.ASCII.GetBytes(firmware.PadRight(4).Substring(0, 4));
            byte[] memorySwitch = new byte[256];

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("GT display stand-in listening on 127.0.0.1:" + port + " (firmware " + firmware + ")");
            Console.Out.Flush();

            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    var buffer = new byte[4096];
                    int state = 0;
                    int sw = 0;
                    int count;
                    try
                    {
                        while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            var line = new StringBuilder();
                            for (int i = 0; i < count; i++)
                            {
                                if (i > 0) line.Append(i % 32 == 0 ? "\n" : " ");
                                line.Append(buffer[i].ToString("X2"));
                            }
                            Console.WriteLine(line);
                            Console.Out.Flush();

                            // States: 1 = 1Fh, 2 = 1Fh 28h, 3 = 1Fh 28h 65h, 4 = ... 40h, 5 = ... 05h, 6 = ... 03h, 7 = ... 03h sw.
                            for (int i = 0; i < count; i++)
                            {
                                byte b = buffer[i];
                                if (state == 1 && b == 0x28) state = 2;
                                else if (state == 2 && b == 0x65) state = 3;
                                else if (state == 3 && b == 0x40) state = 4;
                                else if (state == 3 && b == 0x05) state = 5;
                                else if (state == 3 && b == 0x03) state = 6;
                                else if (state == 4 && b == 0x02)
                                {
                                    stream.Write(new byte[] { 0x28, 0x65, 0x40, 0x02, version[0], version[1], version[2], version[3] }, 0, 8);
                                    state = 0;
                                }
                                else if (state == 5)
                                {
                                    stream.Write(new byte[] { 0x28, 0x65, 0x05, b, memorySwitch[b] }, 0, 5);
                                    state = 0;
                                }
                                else if (state == 6)
                                {
                                    sw = b;
                                    state = 7;
                                }
                                else if (state == 7)
                                {
                                    memorySwitch[sw] = b;
                                    state = 0;
                                }
                                else state = b == 0x1F ? 1 : 0;
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
