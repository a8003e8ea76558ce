/*
 * Prepares the local databases once at start and then fires onChackFinished. PlayerData is copied
 * from streaming assets only when missing, so an existing copy is kept. MainData is always deleted
 * and copied again from the shipped file.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using System.IO;
public class VersionChecker:MonoBehaviour {
    [SerializeField]
    UnityEvent onChackFinished;
    [SerializeField]
    string path;

    void Start() {
        StartCoroutine(CheckVersion());
    }

    IEnumerator CheckVersion() {
        Debug.Log("The application version is " + Application.version);

        if (!File.Exists(dscore.DatabaseMgr.getPath("PlayerData"))) {
            yield return DBHelper.WaitForMoveToPathFromStreamingAssets("PlayerData");
        }
        string mainDBPath = dscore.DatabaseMgr.getPath("MainData");
        if (File.Exists(mainDBPath)) {
            File.Delete(mainDBPath);
        }
        yield return DBHelper.WaitForMoveToPathFromStreamingAssets("MainData");
        // Fires only after both copies have been awaited.
        onChackFinished.Invoke();

    }



}
