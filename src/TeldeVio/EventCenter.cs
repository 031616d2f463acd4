/*
 * Holds the one EventBase instance reached through Ins, and the private constructor keeps other
 * code from creating more.
 */
namespace TeldeVio
{
    public class EventCenter : EventBase
    {
        static EventCenter ins = new EventCenter();
        public static EventCenter Ins
        {
            get
            {
                return ins;
            }
            private set
            {

            }
        }
        private EventCenter()
        {

        }
    }//EventCenter
}//TeldeVio
