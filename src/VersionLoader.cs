/*
 * Records the running app version in Saver, then replaces it with a Remote Settings value when a
 * remote update arrives. Start seeds Saver.actualVersion and subscribes HandleRemoteUpdate. The
 * handler reads the paramVersion key, falling back to the local version, and then unsubscribes, so
 * this instance handles one update.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;
using System;

public class VersionLoader : MonoBehaviour
{
    public string paramVersion;
    static bool isFirst = false;



    private void Start()
    {
        Saver.updateShowed = false;
        isFirst = true;

        //Verion Checker
        Saver.actualVersion = Application.version;
        
        RemoteSettings.Updated += HandleRemoteUpdate;
    }

    private void HandleRemoteUpdate()
    {
        string actual  = RemoteSettings.GetString(paramVersion, Application.version);
        Debug.Log("check from unity - " + actual + " - " + Saver.actualVersion);
        if(!actual.Equals(Saver.actualVersion))
        {
            Saver.actualVersion = RemoteSettings.GetString(paramVersion, Application.version);
        }
        Debug.Log("Version from unity - " + Saver.actualVersion);
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }
}
