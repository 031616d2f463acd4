/*
 * Data holder for one Solder entry of a Hero, a Vector2 and a float array, filled by the
 * constructor or from JSON.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;


public class Solder
{
    public float[] myBullet;
    public Vector2 testV2;

    public Solder() { }
    public Solder(float[] myBullet, Vector2 testV2)
    {
        this.myBullet = myBullet;
        this.testV2 = testV2;
    }

    /// <summary>
    /// Vector components are parsed from their string form, matching the Vector2 exporter's output;
    /// myBullet keeps the JSON array order.
    /// </summary>
    public void Deserialization(JsonData data)
    {
        this.testV2 = new Vector2();
        this.testV2.x = float.Parse(data["testV2"]["x"].ToString());
        this.testV2.y = float.Parse(data["testV2"]["y"].ToString());
        List<float> temp = new List<float>();
        foreach (var item in data["myBullet"])
        {
            temp.Add(float.Parse(item.ToString()));
        }
        this.myBullet = temp.ToArray();
    }
}
