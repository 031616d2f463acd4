/*
 * Shows "Loading" at start, starts JsonDataReader's read with AfterRead as its completion
 * callback, and then shows the StreamingAssets path. Read is a coroutine that waits two seconds,
 * parses a JSON file into a Hero and logs its start position.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using TeldeVio;

public class JsonDemo : MonoBehaviour
{
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        text.text = "Loading";

        JsonDataReader.Instance.StartRead(AfterRead);
    }



    private void AfterRead()
    {
        Debug.Log("完成");
        text.text = "完成 ,路径：" + Application.streamingAssetsPath;
    }

    private IEnumerator Read(string path)
    {
        yield return new WaitForSeconds(2f);
        var data = JsonController.Instance.ReadFromFile(path);
        Hero hero = new Hero();
        hero.Deserialization(data);
        Debug.Log(hero.startPos);
    }
}
