/*
 * 说明：Socket基类
 */

using Google.Protobuf;
using Protobuf;
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// Frames a TCP connection into packets of [total size: 2 bytes][opcode: 2 bytes][protobuf
    /// body]. The StartRecv coroutine polls once per frame and feeds a CircleBuffer to OnReceive,
    /// which splits out whole frames for DesrializePacket and the OnData override; SendMsg writes
    /// the same framing.
    /// </summary>
    public class BaseSocket : MonoBehaviour
    {
        protected Socket tcpSock;//和服务器通讯的socket
        string ip;//记录是哪个ip，重连使用
        int port;//记录是哪个端口，重连使用
        /// <summary>
        /// Written by OnEndConnect on the asynchronous callback thread and read by the StartRecv
        /// and Reconnect coroutines on Unity's main loop.
        /// </summary>
        volatile bool connecting;//连接尚未返回结果
        protected static int NET_HEADER_SIZE = 4;//包头的长度， opcode：2byte + 包内容长度：2byte

        //包体 offset:0 长度为2byte，因为2byte最大为32767, 所以该项目中不允许包体长度超过该值。
        //包体 offset:2 长度为2byte opcode,这个要在双发都置于NetMapping中。

        #region 临时接收数据变量，因为收到的数据可能只是数据的一部分，需要记录当前收到的数据信息
        short remaining = 0;//接收的数据大小
        /// <summary>
        /// Full frame length including the header; while a frame is still incomplete, remaining
        /// holds the same value, and zero in remaining means the next bytes start a new header.
        /// </summary>
        short size = 0;//整个数据的大小
        Opcode opcode = Opcode.Begin;//接收数据的命令
        #endregion

        //---------------------------------------------------------
        // 虚函数
        //---------------------------------------------------------

        #region 需要重写的函数
        //连接服务器后回调
        virtual protected void OnConnected(bool connected)
        {
        }

        //异步的数据接收函数，由子类继承接收分发
        virtual protected void OnData(Opcode opcode, Google.Protobuf.IMessage msg)
        {
        }
        #endregion

        //---------------------------------------------------------
        // 连接
        //---------------------------------------------------------

        #region 连接常用方法
        //开始连等
        public void Connect(string _host, int _port)
        {
            NetMapping.Init();
            ip = _host;
            port = _port;
            tcpSock = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            tcpSock.SetSocketOption(System.Net.Sockets.SocketOptionLevel.Tcp, System.Net.Sockets.SocketOptionName.NoDelay, true);    //关闭Nagle
            tcpSock.LingerState = new LingerOption(false, 0);    //关闭LingerOption
            // Set before BeginConnect so that a StartRecv started right after this call already
            // sees the pending connect and waits.
            connecting = true;
            tcpSock.BeginConnect(ip, port, new AsyncCallback(OnEndConnect), tcpSock);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so OnConnected overrides run off the main loop. Any
        /// exception here, including one thrown by an OnConnected(true) override, ends in
        /// OnConnected(false).
        /// </summary>
        void OnEndConnect(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;

                if (client != null)
                    client.EndConnect(ar);
                OnConnected(true);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
                OnConnected(false);
            }
            // Cleared only after OnConnected returns, so the waiting coroutines resume only after
            // the handler has finished.
            connecting = false;
        }

        #endregion

        //---------------------------------------------------------
        // 接收
        //---------------------------------------------------------

        #region 抽取socket连接中的数据
        protected IEnumerator StartRecv()
        {
            // Each loop starts with a fresh buffer and reset parse state, so partial data from an
            // earlier connection is dropped.
            CircleBuffer receiveBuffer = new CircleBuffer();
            size = 0;
            remaining = 0;
            opcode = Opcode.Begin;
            while (true)
            {
                yield return new WaitForEndOfFrame();
                if (connecting && tcpSock != null)
                {
                    continue;
                }
                if (tcpSock == null || tcpSock.Connected == false)
                {
                    yield break;
                }

                // The one-microsecond poll keeps the frame from blocking; Poll also reports
                // readable once the peer has closed the connection.
                if (tcpSock.Poll(1, SelectMode.SelectRead))
                {
                    // Appends after the unread bytes, at index Length, while OnReceive reads
                    // headers from index 0 of DataBuffer.
                    int received = tcpSock.Receive(receiveBuffer.DataBuffer, receiveBuffer.Length,
                      receiveBuffer.LeftSpaceSize, SocketFlags.None);
                    receiveBuffer.Enlarge(received);
                    OnReceive(receiveBuffer);
                }
            }
        }
        #endregion

        #region 当socket对端发出数据时的处理
        /// <summary>
        /// Example: 10 buffered bytes whose header says size 6 dispatch one frame with a 2-byte
        /// body and shrink the buffer to 4 bytes. If those 4 start a header saying size 8,
        /// remaining becomes 8 and the method returns, so the next call skips the header and only
        /// rechecks the length.
        /// </summary>
        private void OnReceive(CircleBuffer segment)
        {
            do
            {
                if (remaining == 0)
                {
                    if (segment.Length < NET_HEADER_SIZE)
                    {
                        return;
                    }
                    else
                    {
                        remaining = size = bytesToShort(segment.DataBuffer, 0);
                        opcode = (Opcode)bytesToShort(segment.DataBuffer, 2);
                        //包长度至少要包含包头，否则数据流已无法继续解析
                        if (size < NET_HEADER_SIZE)
                        {
                            // Also catches negative sizes, which appear when the high size byte is
                            // 0x80 or more. After a bad size the stream cannot be realigned, so
                            // the socket is closed and StartRecv stops on its next frame.
                            UnityEngine.Debug.Log("invalid packet size:" + size);
                            remaining = size = 0;
                            Close();
                            return;
                        }
                    }
                }
                //尚未得到整个数据体的时候，直接返回，重新组装后再处理
                if (remaining > 0 && remaining > segment.Length)
                {
                    // remaining counts the header too, so the method waits until the whole frame,
                    // header included, is buffered.
                    return;
                }

                UnityEngine.Debug.Log("rev:" + opcode.ToString()+" Size:"+size);

                Google.Protobuf.IMessage message = DesrializePacket(opcode, segment, NET_HEADER_SIZE, size);

                //消息接收
                OnData(opcode, message);

                segment.Shrink(size);

                remaining = size = 0;
            }
            while (segment.Length > 0);
        }

        #endregion

        //---------------------------------------------------------
        // 发送
        //---------------------------------------------------------

        #region 发送数据
        //发送数据，opcode是命令，数据包头为[内容长度：2byte],[Opcode:2byte],[数据体：长度为内容长度]
        public void SendMsg(Opcode _opcode, Google.Protobuf.IMessage _message)
        {
            // Example: a 6-byte body gives dataSize 10 and the frame [10, 0][opcode low, opcode
            // high][6 body bytes].
            byte[] data = _message.ToByteArray();
            short dataSize = (short)(data.Length + NET_HEADER_SIZE);
            byte[] message = new byte[dataSize];

            //首部[short:2][short:2]
            shortToBytes(dataSize, ref message, 0);
            shortToBytes((short)_opcode, ref message, 2);
            Buffer.BlockCopy(data, 0, message, NET_HEADER_SIZE, data.Length);

            // Blocking send on the caller's thread; it needs a socket that Connect created and
            // that has not been closed.
            tcpSock.Send(message);
        }

        #endregion

        //---------------------------------------------------------
        // 数据包分析
        //---------------------------------------------------------

        #region 分离包的数据
        void shortToBytes(short s, ref byte[] bytes, int offset)
        {
            bytes[offset] = (byte)s;
            bytes[offset + 1] = (byte)(s >> 8);
        }

        short bytesToShort(byte[] bytes, int offset)
        {
            // Little-endian, the inverse of shortToBytes: [0x0A, 0x00] gives 10 and [0xFF, 0xFF]
            // gives -1.
            return (short)((bytes[offset] & 0xff) | ((bytes[offset + 1] & 0xff) << 8));
        }

        /// <summary>
        /// Returns null when the opcode is unmapped or maps to null, and OnReceive still passes
        /// that null to OnData.
        /// </summary>
        private Google.Protobuf.IMessage DesrializePacket(Protobuf.Opcode opcode, CircleBuffer circleBuffer, int offset, int size)
        {
            Type reflection;
            if (NetMapping.packetReflections.TryGetValue(opcode, out reflection))
            {
                if (null == reflection) return null;

                Stream stream = new MemoryStream(circleBuffer.DataBuffer, offset, size - offset);

                // The new instance only serves to reach its Descriptor.Parser, and creating it
                // needs a parameterless constructor.
                return (Activator.CreateInstance(reflection) as Google.Protobuf.IMessage).Descriptor.Parser.ParseFrom(stream);
            }
            else
            {
                return null;
            }
        }
        #endregion

        //---------------------------------------------------------
        // 关闭
        //---------------------------------------------------------

        #region 结束关闭
        protected void Close()
        {
            if (tcpSock != null)
            {
                CommonDebugHelper.Debug("开始关闭Socket");
                if(tcpSock.Connected)
                    tcpSock.Shutdown(SocketShutdown.Both);
                tcpSock.Close();
                tcpSock = null;
                StopCoroutine(StartRecv());
            }
        }
        #endregion

        #region 重连
        /// <summary>
        /// reconnectTime rises before each attempt, and a failure retries after 5 real-time seconds
        /// while the count is 3 or less. Starting from 0 this gives four attempts before the error
        /// is logged. A success resets the count and restarts StartRecv.
        /// </summary>
        IEnumerator Reconnect()
        {
            Close();
            reconnectTime++;
            Connect(ip, port);
            // Checked only once the asynchronous connect has returned its result.
            while (connecting)
                yield return null;
            if (!tcpSock.Connected)
            {
                if (reconnectTime <= 3)
                {
                    yield return new WaitForSecondsRealtime(5);
                    StartCoroutine(Reconnect());
                }
                else
                {
                    CommonDebugHelper.DebugError("重连超过3次，确定是断线了");
                }
            }
            else
            {
                CommonDebugHelper.Debug("重连成功");
                reconnectTime = 0;
                StartCoroutine(StartRecv());
            }
        }
        protected int reconnectTime=0;
        #endregion

    }
}
