/*
 * On Awake, builds an object named ManagerRoot that holds the shared manager components, unless an
 * object with that name already exists. Because the created object carries that name, later
 * ManagerRoot instances skip the setup.
 */
using UnityEngine;
using DG.Tweening;

namespace TeldeVio
{
    public class ManagerRoot : MonoBehaviour
    {
        private void Awake()
        {
            if (GameObject.Find("ManagerRoot") == null)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    GameConfig.useSDK = false;
                    GameConfig.OpenDebug = true;
                }
                Application.targetFrameRate = 60;
                // Recycling and safe mode are on, with capacity for 200 tweeners and 10 sequences.
                DOTween.Init(true, true, LogBehaviour.Verbose).SetCapacity(200, 10);
                GameObject go = new GameObject("ManagerRoot");
                go.AddComponent<DoNotDestory>();
                go.AddComponent<MasterSocket>();
                go.AddComponent<TDAA_SDKManager>();
                go.AddComponent<AudioSourceManager>();
                go.AddComponent<JsonDataReader>();
                go.AddComponent<JsonDataInit>();
                go.AddComponent<LanguageManager>();
            }
        }
    }

}
