/*
 * Shows the mesh only while the endless-mode drag-skill event reports on, and starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using TeldeVio;

public class SkillGround : MonoBehaviour
{
    private MeshRenderer meshRenderer;
    // Start is called before the first frame update
    void Start()
    {
        EventCenter.Ins.Add<bool>((int)EventType.EndlessStartDragSkill, EndlessStartDragSkill);
        meshRenderer = GetComponent<MeshRenderer>();
        EndlessStartDragSkill(false);
    }

    void OnDestroy()
    {
        // Unregisters the same handler added in Start so the event center stops calling into a
        // destroyed object.
        EventCenter.Ins.Remove<bool>((int)EventType.EndlessStartDragSkill, EndlessStartDragSkill);
    }

    private void EndlessStartDragSkill(bool isOn)
    {
        meshRenderer.enabled = isOn;
    }    
}
