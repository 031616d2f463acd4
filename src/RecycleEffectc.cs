/*
 * Waits a given lifetime, then hands itself to the supplied callback so the caller can recycle the
 * effect.
 */
using System.Collections;
using UnityEngine;

public class RecycleEffectc : MonoBehaviour
{
    public delegate void RecycleAC(RecycleEffectc fx);
    public RecycleAC myAC;

    public void StartPlay(float fxLifeTime, RecycleAC ac)
    {
        myAC = ac;
        StartCoroutine(Recycle(fxLifeTime));
    }

    IEnumerator Recycle(float fxLifeTime)
    {
        yield return new WaitForSeconds(fxLifeTime);
        // If the callback is null, nothing happens after the wait.
        if (myAC != null)
        {
            myAC(this);
        }
    }

}
