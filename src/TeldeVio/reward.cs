/*
 * A plain record of a currency type, an id and a count.
 */
namespace TeldeVio
{
    public class reward
    {
        public Protobuf.CURRENCY type;
        public int id;
        public int count;
    }
}
