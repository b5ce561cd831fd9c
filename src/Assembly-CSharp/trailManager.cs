/*
 * Turns a SmoothTrail's emission on and off from the animation state of the machine above it.
 * Unless _isAlways is set, Start launches a coroutine, skipped when _currentPlace is 3. It climbs
 * one parent per frame to the object whose parent is named "model", then takes myAnimControl from
 * that parent and machineStatus from three levels higher. Update changes nothing until the
 * coroutine has found them.
 */
using System.Collections;
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class trailManager : MonoBehaviour
{
    public SmoothTrail _trail;
    bool _getPathEnd;
    GameObject _rootObj;
    myAnimControl _animSc;
    machineStatus _status;
    public bool _isAlways;
    public bool _isHidePlayerTrail;

    void Start()
    {
        if (!_isAlways)
        {
            _getPathEnd = false;
            _rootObj = gameObject;

            if (commonVariables._currentPlace != 3)
            {
                StartCoroutine("getAnimScript");
            }
        }
    }

    private IEnumerator getAnimScript()
    {
        while (true)
        {
            if (_rootObj.transform.parent.name == "model")
            {
                _animSc = _rootObj.transform.parent.GetComponent<myAnimControl>();
                _status = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus>();

                break;
            }
            else
            {
                _rootObj = _rootObj.transform.parent.gameObject;
                yield return null;
            }
        }
    }

    void Update()
    {
        if (!_isAlways)
        {
            if (_animSc != null)
            {
                // This turns emission off when syncAnimCode starts with "0" and _animBst is false.
                if (_animSc.syncAnimCode.Substring(0, 1) == "0" && !_status._animBst)
                {
                    _trail.Emit = false;
                }
                else
                {
                    _trail.Emit = true;
                }

                // With config._gAlwaysSimple on and _currentPlace 1, this overrides the line above
                // and hides the trail. It does not apply when _isMine, _isSpectatorTarget or
                // _isHidePlayerTrail is set.
                if (config._gAlwaysSimple && !_isHidePlayerTrail && commonVariables._currentPlace == 1 && !_animSc._isMine && !_status._isSpectatorTarget)
                {
                    _trail.Emit = false;
                }
            }
        }
    }
}
