/*
 * 说明：Socket工作类
 */

using Protobuf;
using System.Net.Sockets;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// A concrete BaseSocket whose endpoint comes from the MasterIp and MasterPort fields. It
    /// reports the connect result on EventCenter and forwards each packet to SocketEvent.
    /// </summary>
    public class MasterSocket : BaseSocket
    {
        private static MasterSocket _Ins;
        public static MasterSocket Ins
        {
            get { return _Ins; }
        }

        public string MasterIp;
        public int MasterPort;

        //---------------------------------------------------------
        // 连接
        //---------------------------------------------------------

        #region 启动socket连接服务器
        private void Awake()
        {
            // Ins stays null until this component's Awake has run, and a later Awake replaces it.
            _Ins = this;
        }
        /// <summary>
        /// Starts receiving at once; the receive loop waits while the connect is pending.
        /// </summary>
        public void StartConnect()
        {
            Connect(MasterIp, MasterPort);
            StartCoroutine(StartRecv());
        }
        #endregion

        #region 重写父类函数，接到消息后的相应处理
        /// <summary> 连接服务器结果 </summary>
        protected override void OnConnected(bool connected)
        {
            // Called from the connect callback thread, so the EventCenter listeners for
            // MasterSocketConnectResult run on that thread too.
            Debug.Log("connected master：" + connected);
            EventCenter.Ins.BroadCast<bool>((int)EventType.MasterSocketConnectResult, connected);
            return;
        }

        /// <summary> 收到网络消息 </summary>
        protected override void OnData(Opcode opcode, Google.Protobuf.IMessage msg)
        {
            // msg is null for opcodes with no mapped type. The broadcast below infers T as
            // IMessage, so listeners must be registered as CallBack<Google.Protobuf.IMessage>.
            Debug.Log("on data: " + opcode + "   msg:" + msg);
            //广播协议,给外部处理
            SocketEvent.Ins.BroadCast((int)opcode, msg);
        }
        #endregion

        //---------------------------------------------------------
        // 数据包分析
        //---------------------------------------------------------

        #region 测试假数据

        public void SetTestData(Opcode opcode, Google.Protobuf.IMessage msg)
        {
            CommonDebugHelper.Debug("开始使用测试假数据");
            // Dispatches exactly as a received packet would, with no socket involved.
            OnData(opcode, msg);
        }

        #endregion

        //---------------------------------------------------------
        // 关闭
        //---------------------------------------------------------

        #region 结束关闭
        private void OnApplicationQuit()
        {
            Close();
        }
        #endregion
    }
}
