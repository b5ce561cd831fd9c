/*
 * Flashes a hex effect. On most instances the mesh renderer shows for a random time and then
 * hides; on the camera instance, the camera in _camObj is enabled. It fires once after race status
 * 1 with a nonzero start-UI state has held for 4.1 seconds, and again whenever the static
 * _forceHexEffect is raised.
 */
using System.Collections;
using UnityEngine;

public class vanishHex : MonoBehaviour {
    bool _once;
    float _timer;
    public bool _isCamera;
    public GameObject _camObj;
    public static bool _forceHexEffect;
    bool _forceEffOnce;

    void Update()
    {
        if (!_once)
        {
            if (commonVariables._cv_raceStatus == 1 && commonVariables._raceStartUIstate != 0)
            {
                _timer += Time.deltaTime;

                if (_timer > 4.1f)
                {
                    _once = true;
                    float time = Random.Range(0.2f, 1.8f);
                    StartCoroutine(vanishObj(time));
                }

                // The camera instance starts on the first qualifying frame, before the timer can
                // pass 4.1.
                if (_isCamera)
                {
                    _once = true;
                    StartCoroutine(vanishObj(6.5f));
                }
            }
        }

        if (_forceHexEffect && !_forceEffOnce)
        {
            _forceEffOnce = true;

            if (_isCamera)
            {
                StartCoroutine(vanishObj(2f));
            }
            else
            {
                float time = Random.Range(0.1f, 1.5f);
                StartCoroutine(vanishObj(time));
            }
        }
    }

    private IEnumerator vanishObj(float time)
    {
        if (_isCamera)
        {
            _camObj.GetComponent<Camera>().enabled = true;

            yield return new WaitForSeconds(time);

            vanishHex._forceHexEffect = false;
            _forceEffOnce = false;
        }
        else
        {
            var mesh = gameObject.GetComponent<MeshRenderer>();
            mesh.enabled = true;

            yield return new WaitForSeconds(time);

            mesh.enabled = false;

            // Waiting out the rest of 2.5 seconds makes each cycle last 2.5 seconds. For example,
            // a delay of 0.6 hides the mesh at 0.6 seconds and rearms the effect at 2.5.
            yield return new WaitForSeconds(2.5f - time);

            _forceEffOnce = false;
        }
    }
}
