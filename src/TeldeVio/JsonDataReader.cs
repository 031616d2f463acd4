/*
 * Loads every table under StreamingAssets/Table/. StartRead stores a callback, JsonController's
 * coroutine reads the files named by tableLoader.gettables(), and InitJson hands each result to
 * tableLoader.load before calling the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using MoreMountains.NiceVibrations;
using Random = UnityEngine.Random;

namespace TeldeVio
{
    public class JsonDataReader : MonoBehaviour
    {
        public static JsonDataReader Instance { get; private set; }

        private System.Action _ac;
        private void Awake()
        {
            Instance = this;
        }

        public void StartRead(System.Action ac)
        {
            _ac = ac;
            string savePath = Application.streamingAssetsPath + "/Table/";
            ReadJsonForAndroid(savePath);
        }

        //android读取
        private void ReadJsonForAndroid(string path)
        {
            string[] jsons = tableLoader.gettables();
            StartCoroutine(JsonController.Instance.WWWReadFromFile(path,jsons, InitJson));
        }

        private void InitJson(Dictionary<string, JsonData> allDatas)
        {
            // The callback runs on this path too, with no argument marking the failure.
            if (allDatas == null)
            {
                Debug.Log("get table data error");
                if (_ac != null) { _ac(); }
                return;
            }
            foreach (string key in allDatas.Keys) {
                tableLoader.load(key, allDatas[key]);
            }
            if(_ac != null){_ac();}
        }
    }
}
