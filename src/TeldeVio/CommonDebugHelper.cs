/*
 * Writes messages and errors to the Unity console only when either debug flag in GameConfig is
 * set.
 */
namespace TeldeVio
{
    public static class CommonDebugHelper
    {
        public static void Debug(string msg)
        {
            if (GameConfig.OpenDebug || GameConfig.IsDebug)
                UnityEngine.Debug.Log(msg);
        }

        public static void DebugError(string msg)
        {
            if (GameConfig.OpenDebug || GameConfig.IsDebug)
                UnityEngine.Debug.LogError(msg);
        }
    }
}
