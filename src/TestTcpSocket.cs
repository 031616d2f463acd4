/*
 * A test TCP client held as a singleton. The first connectTcp call starts an asynchronous connect;
 * later calls send a text message and eight bytes. Once connected, OnConnect stores the stream and
 * starts a read loop: OnRead passes each chunk to OnReceive, clears the shared buffer and reads
 * again. Sends go through BeginWrite on the stored stream and finish in OnWrite. Callbacks compare
 * their client with the current field, so a client replaced by a later ConnectServer call is
 * closed rather than used.
 */
using System;
using UnityEngine;

using System.Text;
using System.Net.Sockets;

/// <summary>
/// Carries one read loop's client and stream through the async state, so OnRead still knows its own
/// connection after the fields change.
/// </summary>
public struct SocketState
{
    public TcpClient client;
    public NetworkStream socketStream;

    public SocketState(TcpClient c, NetworkStream ns) {
        client = c;
        socketStream = ns;
    }
}

public class TestTcpSocket:Core.Utilities.Singleton<TestTcpSocket>
{
    protected byte[] byteBuffer = new byte[1024 * 1024];

    protected TcpClient client = null;
    protected NetworkStream socketStream = null;

    /// <summary>
    /// Equal to the buffer length, so a single read can fill the whole buffer but never run past
    /// it.
    /// </summary>
    protected int MAX_READ = 1024 * 1024;//不需要担心溢出

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// connect server
    /// </summary>
    public void connectTcp()
    {
        try
        {
            if (client == null)
            {
                // The connect is asynchronous, so a send made right after it still finds no stream
                // and returns false.
                ConnectServer("127.0.0.1", 9081);
            }
            else
            {
                // Encoding.Default depends on the platform, so these bytes can differ between
                // systems.
                var byteSend1 = System.Text.Encoding.Default.GetBytes("hellotester");
                SendMessage(byteSend1);


                byte[] byteSend = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    byteSend[i] = (byte)i;
                }
                SendMessage(byteSend);
            }

        }
        catch (Exception e)
        {
            Debug.Log("出错:" + e.ToString());
        }
    }

    /// <summary>
    /// try connect TCP server
    /// </summary>
    /// <param name="host"></param>
    /// <param name="port"></param>
    public void ConnectServer(string host, int port)
    {
        // Each call replaces the client field. A connect still pending on the old client is closed
        // in OnConnect when it completes.
        client = new TcpClient();
        client.SendTimeout = 1000;
        client.ReceiveTimeout = 1000;
        client.NoDelay = true;
        try
        {
            // client is passed as the state, so the callback receives the exact client that
            // started this connect.
            client.BeginConnect(host, port, OnConnect, client);

        }
        catch(Exception e)
        {
            Debug.Log("连接出错:" + e.ToString());
        }
    }


    private void OnConnect(IAsyncResult asr)
    {
        TcpClient client = (TcpClient)asr.AsyncState;
        // isCurrent is true only if this client is still the current one. A callback from an older
        // client closes that client instead of adopting it.
        var isCurrent = client == this.client;

        try
        {
            client.EndConnect(asr);
            if (!isCurrent)
            {
                client.Close();
            }

            if (client.Connected)
            {
                socketStream = client.GetStream();
                // All reads share byteBuffer; the SocketState ties this loop to this client and
                // stream.
                socketStream.BeginRead(byteBuffer, 0, MAX_READ, OnRead, new SocketState(client, socketStream));
                Debug.Log("Async Connect TcpServer Success.");
            }
            else
            {
                Debug.Log("client connect failed.");
            }
        }
        catch(SocketException e)
        {
            Debug.Log("连接之后，出问题了:" + e.ToString());
        }
    }

    private void OnRead(IAsyncResult asr)
    {
        int bytesRead = 0;
        bool isCurrent = false;

        Debug.Log("Read Message is Called.");
        SocketState state = (SocketState)asr.AsyncState;
        TcpClient client = state.client;
        if (client == null || !client.Connected)
        {
            return;
        }

        try
        {
            // isCurrent is true when the callback belongs to the current
            // client. In that case it skips closing, and only stale connections are closed here.
            isCurrent = client == this.client;
            NetworkStream stream = state.socketStream;
            bytesRead = stream.EndRead(asr);

            // Zero bytes means the remote side closed. The loop ends here without a new BeginRead,
            // and only a replaced client is closed.
            if (bytesRead < 1)
            {
                // read error
                if (!isCurrent)
                {
                    stream.Close();
                    client.Close();
                }

                return;
            }
            OnReceive(byteBuffer, bytesRead);

            //异步接受一定要清空缓冲区
            Array.Clear(byteBuffer, 0, byteBuffer.Length);    //清空数组

            // The buffer was cleared before this read so that leftover bytes from a longer earlier
            // read do not appear. OnReceive has already turned the data into a string by then.
            stream.BeginRead(byteBuffer, 0, MAX_READ, OnRead, state);
        }
        catch (Exception e)
        {

            Debug.Log("出现了异常：" + e.ToString());
            if (!isCurrent)
            {
                socketStream.Close();
                client.Close();
            }
        }
    }

    private void OnReceive(Byte[] byteBuffer,int bytesRead)
    {
        // Decodes only the bytesRead bytes, as ASCII.
        string messages = new ASCIIEncoding().GetString(byteBuffer, 0, bytesRead);

        Debug.Log("客户端收到消息:" + messages);
    }

    /// <summary>
    /// writer message with tcp
    /// </summary>
    /// <param name="barr"></param>
    /// <returns></returns>
    public bool SendMessage(byte[] barr)
    {
        try
        {
            return WriteMessage(barr);
        }
        catch(Exception e)
        {
            Debug.Log("发送消息出错:" + e.ToString());
        }

        return false;
    }

    /// <summary>
    /// write message
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    private bool WriteMessage(byte[] message)
    {
        // True means the write was started, not that it completed. False means no stream exists
        // yet.
        bool write = true;
        if (socketStream!=null) {
                socketStream.BeginWrite(message, 0, message.Length, OnWrite, socketStream);
                write = true;
            } else
            {
                Debug.Log("write data, but socket not connected");
                write = false;
            }

        return write;

    }

    /// <summary>
    /// message is write to server
    /// </summary>
    /// <param name="r"></param>
    private void OnWrite(IAsyncResult r)
    {
        NetworkStream stream = null;
        try
        {
            stream = (NetworkStream)r.AsyncState;
            // Exceptions from completing the write are swallowed, so a failed send shows only as a
            // missing success log.
            socketStream.EndWrite(r);

            Debug.Log("发送消息到服务器成功.");
        }
        catch (Exception)
        {
        }

    }

    private void OnDisconnected()
    {
    }

    //通过获取TCP连接的状态
    public bool CheckSocketState() {

        bool isConnect = false;

        //先看socket是否为空
        if (client == null)
        {
            // With no client created yet, this reports true.
            return true;
        }

        //然后看isConnected属性
        if (!client.Connected)
        {
            return false;
        }

        isConnect = true;

        //再看TCP连接内部的socket，看他的连接状态
        Socket socket = client.Client;
        bool blockingState = socket.Blocking;

        try
        {
            byte[] tmp = new byte[1];
            // A zero-byte non-blocking send probes the socket without sending data. A native error
            // code of 10035 still counts as connected; any other socket error counts as
            // disconnected. The original blocking mode is restored in finally.
            socket.Blocking = false;
            socket.Send(tmp, 0, 0);
            isConnect = true;
        }
        catch (SocketException e)
        {
            if (e.NativeErrorCode.Equals(10035))
            {
                isConnect = true;
            }
            else
            {
                isConnect = false;
            }
        }
        finally
        {
            socket.Blocking = blockingState;
        }

        return isConnect;
    }

    private static object objlock = new object();

    protected static TestTcpSocket instace = null;
}
