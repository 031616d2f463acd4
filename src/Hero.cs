/*
 * Plain data holder for a hero and its Solder list, filled either by the full constructor or from
 * a LitJson tree by Deserialization.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;


public class Hero
{
    public int age;
    public float height;
    public string name;
    public byte gender;
    public Vector3 startPos;
    public List<Solder> mySolder;

    public Hero() { }
    public Hero(int age, float height, string name, byte gender, Vector3 startPos, List<Solder> mySolder)
    {
        this.age = age;
        this.height = height;
        this.name = name;
        this.gender = gender;
        this.mySolder = mySolder;
        this.startPos = startPos;
    }

    /// <summary>
    /// Every field is read by converting the JSON value to a string and parsing it, so numbers
    /// stored as strings, as the vector exporters write them, parse like real numbers; float.Parse
    /// follows the current culture. Each mySolder element goes through Solder.Deserialization.
    /// </summary>
    public void Deserialization(JsonData data)
    {
        this.age = int.Parse(data["age"].ToString());
        this.height = float.Parse(data["height"].ToString());
        this.name = data["name"].ToString();
        this.gender = byte.Parse(data["gender"].ToString());
        this.startPos = new Vector3();
        this.startPos.x = float.Parse(data["startPos"]["x"].ToString());
        this.startPos.y = float.Parse(data["startPos"]["y"].ToString());
        this.startPos.z = float.Parse(data["startPos"]["z"].ToString());
        this.mySolder = new List<Solder>();
        foreach (JsonData item in data["mySolder"])
        {
            Solder s = new Solder();
            s.Deserialization(item);
            this.mySolder.Add(s);
        }
    }
}
