/*
 * A state that only puts its material on the renderer when entered. Leaving it and updating it
 * each frame do nothing.
 */
using UnityEngine;

public class EnemyMove : FsmBase
{
    private MeshRenderer m_renderer;
    private Material mat;
    public EnemyMove(MeshRenderer renderer, Material material)
    {
        m_renderer = renderer;
        mat = material;
    }
    public override void OnEnter()
    {
        // The material is assigned only when the renderer's current one differs from the stored
        // one.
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

    }
}
