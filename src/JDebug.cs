/*
 * Static helpers that log a message prefixed with "UnityJ" and the runtime type name of one
 * object, or of a caller and callee joined by " > ".
 */
using UnityEngine;

public class JDebug : MonoBehaviour {

    public static void Log(Object obj, string message)
    {
        Debug.Log("UnityJ (" + obj.GetType().Name + ") : " + message);
    }

    #region Debug시 중복해서 출력되는 Message 정리

    public static void Log(Object caller, Object callee, string message)
    {
        Debug.Log("UnityJ (" + caller.GetType().Name + " > " + callee.GetType().Name + ") : " + message);
    }

    #endregion
}
