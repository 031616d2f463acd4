/*
 * Serializable holder that wraps one GameObject reference.
 */
using System;
using UnityEngine;

[Serializable]
public class GuideUIList
{
    public GameObject go;
    public GuideUIList(GameObject go)
    {
        this.go = go;
    }
}
