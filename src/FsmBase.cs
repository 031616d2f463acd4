/*
 * Contract for states run by FsmManager: a hook on entry, a hook on exit and a per-frame update.
 */
using UnityEngine;

public abstract class FsmBase
{
    public abstract void OnEnter();
    public abstract void OnLeave();
    public abstract void Update();
}
