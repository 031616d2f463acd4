/*
 * A state that puts its material on the renderer when entered. While the state stays active, it
 * calls the callback each time more than 0.9 seconds have built up.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyAttack : FsmBase
{
    private MeshRenderer m_renderer;
    private Material mat;
    private float timeCount;
    private UnityAction callBack;

    public EnemyAttack(MeshRenderer renderer, Material material, UnityAction unityAction)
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
        // The counter is reset to zero rather than reduced by 0.9, so any overshoot is dropped. At
        // a steady 60 fps the callback fires roughly every 55 frames.
        timeCount += Time.deltaTime;
        if (timeCount > 0.9f)
        {
            timeCount = 0;

            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
