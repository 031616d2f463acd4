/*
 * Attaches a click callback to any UI object. GetListener reuses the object's listener or adds
 * one, and OnPointerClick passes that object to onClick when a callback is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises onClick with its own object when that object is clicked.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static EventTriggerListener GetListener(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        // A component is added only when missing, so each object has one listener and assigning
        // onClick replaces the callback.
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void RemoveListener(GameObject go)
    {
        // This clears the listener on go, not necessarily on this component, and may add a
        // listener to go first.
        GetListener(go).onClick = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
