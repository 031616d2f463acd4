/// <summary>
/// Declares twelve void calls that return no data; three take one string, and setCallBackClazz
/// takes a caller and a function name.
/// </summary>
public interface IUKTSdk{
    void initSdk();
    void login();
    void logout();
    void changeAccount();
    void getUserInfo();
    void getGameFriends();
    void sendMessageToPlatform(string arg);
    void recharge(string arg);
    void enterShareAndFeed(string arg);
    void killGame();
    void showUserAuthentication();
    void setCallBackClazz(string caller,string funcName);
}
