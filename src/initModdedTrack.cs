/*
 * Moves the shared gameplay objects into the modded track scene, then applies that track's
 * styling, and reruns the styling whenever ModTrackManager._forceReloadTrigger is raised.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class initModdedTrack : MonoBehaviour {

    private IEnumerator TrackInitialization () {

        ModTrackManager.SelectTrack ( commonVariables._loadSceneName );

        yield break;
    }

	void Start () {

        ModTrackManager._beginMachineInstantiation = false;
        ModTrackManager._refreshCruiseTargetsOnce = false;

        // Neither coroutine yields before finishing, so each runs to completion inside
        // StartCoroutine: SceneTransfer ends first, and the styling sees the moved objects and new
        // active scene.
        StartCoroutine ( SceneTransfer ( ) );
        StartCoroutine ( TrackInitialization ( ) );
	}

    void Update () {

        if ( ModTrackManager._forceReloadTrigger == true ) {
            StartCoroutine ( TrackInitialization ( ) );
            ModTrackManager._forceReloadTrigger = false;
        }
    }

    private IEnumerator SceneTransfer () {
        
        Scene load = SceneManager.GetSceneByName ( commonVariables._loadSceneName);
        Scene blend = SceneManager.GetSceneByName ( "raceC01" );

        GameObject[] rootObjects = blend.GetRootGameObjects ( );

        string[] buildList = { "hexCam", "racingUI", "gameSystem", "resultObjects", "commonVar", "startPos", "EventSystem", "dbgCanvas" };

        // Only root objects of raceC01 whose names appear in buildList move; the rest stay behind.
        foreach ( GameObject obj in rootObjects ) {
            for ( int i = 0; i < buildList.Length; i++ ) {
                if ( buildList[i] == obj.name )
                    SceneManager.MoveGameObjectToScene ( obj, load );
            }
        }

        SceneManager.SetActiveScene ( load );

        ModTrackManager._beginMachineInstantiation = true;
        ModTrackManager._refreshCruiseTargetsOnce = true;

        yield break;
    }
}
