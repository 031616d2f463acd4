// Stand-in for MoreMountains.NiceVibrations (headless): haptics do nothing.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes
    {
        Success,
        MediumImpact,
        HeavyImpact,
        SoftImpact
    }

    public static class MMVibrationManager
    {
        /// <summary>
        /// Does nothing; the library triggers device haptics.
        /// </summary>
        public static void Haptic(HapticTypes type, bool defaultToRegularVibrate = false, bool alsoRumble = false, MonoBehaviour coroutineSupport = null, int controllerID = -1)
        {
        }
    }
}
