/*
 * Defines an asset type created from the editor's asset menu, holding two strings, an ID and a
 * nested serializable TestClass.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TestScriptObj", menuName = "MyAsset/Test Script Obj")]
public class TestScriptObj : ScriptableObject
{
    public string myname;
    public string myage;
    public int ID;
    public TestClass tc;
}
[System.Serializable]
public class TestClass{
    public int TestInt;
    public void testFucn(){
        List<Vector3> testList = new List<Vector3>{
            new Vector3( 10,  10, 0f),   
        };
    }
}
