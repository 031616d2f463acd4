/*
 * Singleton component whose getString picks its text by priority: first the assigned ChildCls's
 * string, then one of two fixed strings chosen by the filter delegate's result, else
 * mySingleString.
 */
using UnityEngine;
using Core.Utilities;

public class SingleTonCls : Singleton<SingleTonCls>
{
    public Vector3 vec3Test;
    public string mySingleString = "fuckzzj";
    public ChildCls testChildCls;
    
    /// <summary>
    /// Static, so it is one value for the type rather than stored on the singleton instance.
    /// </summary>
    public static int myIntValue { get; set; }
    public delegate bool FilterTest();
    public FilterTest myTestFilter;

    void Start()
    {

    }
    // Update is called once per frame
    void Update() {
        
    }
    public string getString(){
        if (testChildCls != null){
            return testChildCls.getString();
        }
        else if(myTestFilter != null){
            if (myTestFilter()){
                return "hello,fuckying";
            }
            else{
                 return "hello,fuckzz";
            }
        }
        return mySingleString;
    }
}
