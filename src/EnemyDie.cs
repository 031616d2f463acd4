/*
 * A state that puts its material on the renderer when entered. While the state stays active, it
 * invokes the callback each time more than 0.7 seconds have built up.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyDie : FsmBase
{
    private MeshRenderer m_renderer;
    private Material mat;
    private float timeCount;
    private UnityAction callBack;


    public EnemyDie(MeshRenderer renderer, Material material, UnityAction unityAction)
    {
        m_renderer = renderer;
        mat = material;
        callBack = unityAction;
    }

    public override void OnEnter()
    {
        timeCount = 0f;

        if (m_renderer.material != mat)
        {
            m_renderer.material = mat;
        }
    }

    public override void OnLeave()
    {

    }

    public override void Update()
    {
        // Resetting to zero drops any overshoot past 0.7. At a steady 60 fps the callback fires
        // roughly every 43 frames, and it repeats for as long as this state keeps updating.
        timeCount += Time.deltaTime;
        if (timeCount > 0.7f)
        {
            timeCount = 0;

            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
