/*
 * Serializable data holder whose getString returns a fixed string when vec3Test.x is exactly zero
 * and myTestString otherwise; also declares a MonoBehaviour returning a constant string.
 */
using System;
using UnityEngine;
using Core.Utilities;
[Serializable]
public class ChildCls
{
    public Vector3 vec3Test;
    public string myTestString = "fuckyyy";
    protected GreatChildCls greatChild;
    protected  RepeatingTimer mTimer;
    
    public string getString(){
        if(vec3Test.x == 0.0f){
            return "fuckying";
        }
        else{
            return myTestString;
        }
    }    
}
public class GreatChildCls : MonoBehaviour{
    public Vector3 finalVec;
    
    public string getString(){
        
        return "hello,world";
        
    }    
}
