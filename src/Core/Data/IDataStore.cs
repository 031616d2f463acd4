/*
 * Declares a contract of two calls, PreSave and PostLoad, with no data members.
 */
namespace Core.Data {
    public interface IDataStore {
        void PreSave ();
        void PostLoad ();
    }
}
