/*
 * Declares the platform SDK operations (login, logout, payment, sharing, user and friend queries,
 * shutdown) as virtual methods whose bodies all throw NotImplementedException. A platform-specific
 * subclass must therefore override every method it expects to be called.
 */
using UnityEngine;

namespace RENMERO
{
    public class BaseSdk
    {
        /// <summary>
        /// Empty until something assigns it; no method here reads or sets it.
        /// </summary>
        public string uid = "";

        public virtual void initSdk()
        {
            throw new System.NotImplementedException();
        }

        public virtual void login()
        {
            throw new System.NotImplementedException();
        }


        public virtual void logout()
        {
            throw new System.NotImplementedException();
        }

        public virtual void changeAccount()
        {
            throw new System.NotImplementedException();
        }

        public virtual void sendMessageToPlatform(string arg)
        {
            throw new System.NotImplementedException();
        }


        /// <summary>
        /// Takes the caller and callback-function names as plain strings. The base version stores
        /// nothing and throws, so any callback registration depends on the overriding class.
        /// </summary>
        public virtual void setCallBackClazz(string caller, string funcName)
        {
            throw new System.NotImplementedException();
        }

        public virtual void recharge(string arg)
        {
            throw new System.NotImplementedException();
        }


        public virtual void enterShareAndFeed(string arg)
        {
            throw new System.NotImplementedException();
        }

        public virtual void showUserAuthentication()
        {
            throw new System.NotImplementedException();
        }

        public virtual void getUserInfo()
        {
            throw new System.NotImplementedException();
        }

        public virtual void getGameFriends()
        {
            throw new System.NotImplementedException();
        }

        public virtual void killGame()
        {
            throw new System.NotImplementedException();
        }

    }
}
