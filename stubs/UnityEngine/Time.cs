// Stand-in for the Unity engine (headless): Time (one clock driven by StandIn.Engine) and the yield instructions.

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Here this only declares keepWaiting, whereas Unity's CustomYieldInstruction also implements
    /// IEnumerator, with MoveNext returning keepWaiting.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_Until;

        public WaitForSecondsRealtime(float time)
        {
            m_Until = Time.unscaledTime + time;
        }

        public override bool keepWaiting => Time.unscaledTime < m_Until;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator root;
        internal string methodName;
        internal readonly System.Collections.Generic.Stack<System.Collections.IEnumerator> stack = new System.Collections.Generic.Stack<System.Collections.IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;
        internal float resumeAt;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
