/*
 * Keeps the attached game object alive across scene loads once it wakes.
 */
using UnityEngine;

public class DoNotDestory : MonoBehaviour
{
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
