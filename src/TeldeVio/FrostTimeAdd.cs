using UnityEngine;

namespace TeldeVio
{
    public class FrostTimeAdd : EndlessBuffBase
    {
        public static float DefaultFrostTime { get; private set; } = 2f;

        /// <summary>
        /// The buff sets the frost time in seconds, e.g. 3000 gives 3 s; it never shortens the default.
        /// </summary>
        public float GetFrostTime(int elfId)
        {
            return Mathf.Max(DefaultFrostTime, GetValue(elfId));
        }
    }
}
