/*
 * Declares a single call, getid, which returns an int from each implementing type.
 */
namespace TeldeVio
{
    public interface tabledata
    {
        int getid();
    }
}
