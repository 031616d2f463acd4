// Stand-in for the game's socket server (MasterSocket's peer on 127.0.0.1): answers each frame with a frame of the same opcode and body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace StandIn
{
    /// <summary>Frames as BaseSocket writes them: [int16 LE total length incl. 4-byte header][int16 LE opcode][protobuf body].</summary>
    public sealed class SocketServer
    {
        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();

        public int Port { get; }

        /// <param name="port">0 binds any free port; read the bound one from Port.</param>
        public SocketServer(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = AcceptLoop();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var c in clients) c.Close();
                clients.Clear();
            }
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                lock (clients) clients.Add(client);
                _ = Serve(client);
            }
        }

        static async Task Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] header = new byte[4];
                while (await ReadFull(stream, header, 0, 4))
                {
                    short size = (short)(header[0] | header[1] << 8);
                    short opcode = (short)(header[2] | header[3] << 8);
                    if (size < 4) break;
                    byte[] frame = new byte[size];
                    if (!await ReadFull(stream, frame, 4, size - 4)) break;
                    frame[0] = (byte)size; frame[1] = (byte)(size >> 8);
                    frame[2] = (byte)opcode; frame[3] = (byte)(opcode >> 8);
                    await stream.WriteAsync(frame, 0, size);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            client.Close();
        }

        static async Task<bool> ReadFull(NetworkStream stream, byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n = await stream.ReadAsync(buf, offset, count);
                if (n == 0) return false;
                offset += n;
                count -= n;
            }
            return true;
        }
    }
}
