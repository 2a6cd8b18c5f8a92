/*
 * Serializable pair of debug flags that can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class DebugMode {

    public bool canLanguageChangeManually;

    public bool isForOneSceneTest;
}
