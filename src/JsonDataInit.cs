/*
 * Resets JsonDataCenter's shared table dictionary on Awake, then starts JsonDataReader with
 * ProcessInitDataLoad as its callback.
 */
using System.Collections.Generic;
using TeldeVio;
using UnityEngine;

public class JsonDataInit : MonoBehaviour
{
    void Awake()
    {
        //Table analysis start
        JsonDataCenter.allData = new Dictionary<string, List<tabledata>>();
        JsonDataReader.Instance.StartRead(JsonDataCenter.ProcessInitDataLoad);
    }
}
