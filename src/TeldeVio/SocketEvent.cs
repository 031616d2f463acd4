/*
 * Sealed EventBase singleton reached through Ins; MasterSocket.OnData broadcasts every decoded
 * packet here, keyed by the opcode's integer value.
 */
namespace TeldeVio
{
    public sealed class SocketEvent : EventBase
    {
        static SocketEvent ins = new SocketEvent();
        public static SocketEvent Ins
        {
            get
            {
                return ins;
            }
            private set
            {

            }
        }

        private SocketEvent()
        {

        }




    }//SocketEvent
}//TeldeVio
