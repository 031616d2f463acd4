/*
 * Checks MasterSocket against a local SocketServer on a free port: connecting, sending protobuf
 * messages, reconnecting after a drop, and a refused connect. The connect result arrives on the
 * socket thread through EventCenter. Messages come back through SocketEvent, keyed by opcode, so
 * tests wait for them either on an event or by stepping frames with Steps. Each test clears its
 * SocketEvent listeners and quits the engine in finally, so handlers do not leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Google.Protobuf;
using Protobuf;
using StandIn;
using TeldeVio;
using UnityEngine;
using Xunit;

public class SocketTests
{
    // As ManagerRoot creates it, pointed at the stand-in server through the MasterIp/MasterPort settings.
    static MasterSocket Boot(int port)
    {
        Tests.Play.Fresh();
        MasterSocket socket = new GameObject("ManagerRoot").AddComponent<MasterSocket>();
        // MasterIp and MasterPort are set before any connect, since StartConnect reads them.
        socket.MasterIp = "127.0.0.1";
        socket.MasterPort = port;
        return socket;
    }

    // StartConnect, then the connect result that MasterSocket broadcasts from the socket thread.
    static bool Connect(MasterSocket socket)
    {
        bool result = false;
        var done = new ManualResetEventSlim();
        // The handler runs on the socket thread and sets the event, which wakes the test thread
        // waiting below.
        EventBase.CallBack<bool> onResult = c => { result = c; done.Set(); };
        // Registered before StartConnect so that a result arriving at once is not missed.
        EventCenter.Ins.Add((int)TeldeVio.EventType.MasterSocketConnectResult, onResult);
        socket.StartConnect();
        // A connect that reports nothing within 5 s fails the test instead of hanging it.
        Assert.True(done.Wait(5000));
        EventCenter.Ins.Remove((int)TeldeVio.EventType.MasterSocketConnectResult, onResult);
        return result;
    }

    [Fact]
    public void SentMessagesComeBackParsedThroughSocketEvent()
    {
        // Port 0 lets the server take any free port, which the test reads back from server.Port.
        var server = new SocketServer(0);
        var got = new List<IMessage>();
        EventBase.CallBack<IMessage> onMsg = got.Add;
        bool connected = false;
        EventBase.CallBack<bool> onResult = c => connected = c;
        try
        {
            // As a caller in the game: StartConnect within a frame, frames run while the connect is pending, then messages are sent.
            MasterSocket socket = Boot(server.Port);
            EventCenter.Ins.Add((int)TeldeVio.EventType.MasterSocketConnectResult, onResult);
            // The handlers listen on the C2S opcodes because the server sends each message back
            // unchanged.
            SocketEvent.Ins.Add((int)Opcode.LoginC2S, onMsg);
            SocketEvent.Ins.Add((int)Opcode.FamilyCreateC2S, onMsg);
            // Invoke with delay 0 runs StartConnect from a later frame, as game code would,
            // instead of from the test thread.
            socket.Invoke("StartConnect", 0f);
            Steps(() => connected);
            Assert.True(connected);

            socket.SendMsg(Opcode.LoginC2S, new Login_C2S { Username = "player1", Channel = 1, SessionKey = "key" });
            var create = new FamilyCreate_C2S { Name = "Clan", Desc = "hi", FreeJoin = 1, NeedScore = 300 };
            // Icons is a repeated field, so the values are added rather than assigned; they must
            // come back in the same order, 3 then 7.
            create.Icons.Add(new[] { 3, 7 });
            socket.SendMsg(Opcode.FamilyCreateC2S, create);
            Steps(() => got.Count == 2);

            Assert.Equal(2, got.Count);
            // The messages arrive parsed into their concrete types and in the order they were
            // sent.
            var login = Assert.IsType<Login_C2S>(got[0]);
            Assert.Equal(("player1", 1, "key"), (login.Username, login.Channel, login.SessionKey));
            var family = Assert.IsType<FamilyCreate_C2S>(got[1]);
            Assert.Equal(("Clan", "hi", 1, 300), (family.Name, family.Desc, family.FreeJoin, family.NeedScore));
            Assert.Equal(new[] { 3, 7 }, family.Icons);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Engine.Quit();
            server.Stop();
            SocketEvent.Ins.RemoveAllListener();
        }
    }

    static void Steps(Func<bool> done)
    {
        // Runs at most 200 frames, with 5 ms between them, so it waits at least one second; it
        // returns without failing, and the caller asserts afterwards.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Engine.Step();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void ReconnectAfterADroppedConnectionKeepsTheNewOne()
    {
        var server = new SocketServer(0);
        int port = server.Port;
        var results = new List<bool>();
        var got = new List<IMessage>();
        // The socket thread adds results while the test thread reads them, so both sides lock the
        // list.
        EventBase.CallBack<bool> onResult = c => { lock (results) results.Add(c); };
        EventBase.CallBack<IMessage> onMsg = got.Add;
        try
        {
            MasterSocket socket = Boot(port);
            EventCenter.Ins.Add((int)TeldeVio.EventType.MasterSocketConnectResult, onResult);
            SocketEvent.Ins.Add((int)Opcode.LoginC2S, onMsg);
            socket.StartConnect();
            Steps(() => results.Count == 1);

            // The server drops the connection and is back on its port; the game reconnects once and keeps that connection
            // past the three 5 s retry periods.
            server.Stop();
            // The new server listens on the same port, so the game's reconnect reaches it.
            server = new SocketServer(port);
            socket.StartCoroutine("Reconnect");
            Steps(() => results.Count == 2);
            // 16 s covers the three 5 s retry periods with time to spare; the sleep gives any late
            // result from the socket thread time to arrive.
            Engine.Run(16f);
            Thread.Sleep(200);
            // Exactly two true results means the game connected once at the start and once on
            // reconnect, with no extra attempts.
            lock (results) Assert.Equal(new[] { true, true }, results);

            socket.SendMsg(Opcode.LoginC2S, new Login_C2S { Username = "player1", Channel = 1, SessionKey = "key" });
            Steps(() => got.Count == 1);
            Assert.Equal("player1", Assert.IsType<Login_C2S>(Assert.Single(got)).Username);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            Engine.Quit();
            server.Stop();
            SocketEvent.Ins.RemoveAllListener();
        }
    }

    [Fact]
    public void RefusedConnectionBroadcastsFalseAndLogsIt()
    {
        // The server is stopped at once, so its port refuses the connection.
        var closed = new SocketServer(0);
        closed.Stop();
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            MasterSocket socket = Boot(closed.Port);
            Assert.False(Connect(socket));
            Engine.Run(0.5f);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Both texts are checked after Console.Out is restored, from the text captured while the
        // connect ran.
        Assert.Contains("SocketException", log.ToString());
        Assert.Contains("connected master：False", log.ToString());
        Assert.Empty(Engine.Errors);
    }
}
