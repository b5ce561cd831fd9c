/*
 * Links one networked racing machine to Photon. On the owning client, Update feeds rigidbody
 * motion to the transform view, while OnPhotonSerializeView streams health, energy, turret
 * rotation, axis delays, rank, lap and animation flags to other clients, whose Update then eases
 * toward the received values. The RPC handlers write incoming race times, damage, shots, assist
 * launches, part rebuilds and sounds into shared statics or into the machine's linked components.
 * When the race status reaches 4, Update starts a one-time coroutine that removes the Photon sync
 * components in stages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class photonSender : MonoBehaviour {

    public PhotonView _pv;
    public PhotonTransformView _ptv;
    public PhotonView _pv2;
    public PhotonAnimatorView _pav;
    public Rigidbody _myRigid;
    public machineStatus _status;

    int _health;
    float _energy;
    /// <summary>
    /// Owner's velocity as last received; on remote copies Update eases _currentVelocity toward 1.2
    /// times this value.
    /// </summary>
    float _vel;

    public weaponSystem _wepL;
    public weaponSystem _wepR;

    public statusManagement _sManage;
    public myAnimControl _animCtrl;
    public Transform _turnTransform;

    /// <summary>
    /// Targets for remote copies: OnPhotonSerializeView stores the owner's turret rotation and axis
    /// delays here, and Update eases the shown values toward them instead of snapping.
    /// </summary>
    Quaternion _turnRot;
    float y2d, x2d, xd;
    public chkPointReceiver _chkPtRcv;
    public machineBuildingData _buildData;
    public battleSoundsController _sound;

    /// <summary>
    /// Start replaces this with a new array of five empty slots, so the inspector contents are
    /// discarded and the assist RPCs index into that array.
    /// </summary>
    public assistSystem[] _assist;

    // Use this for initialization
    void Start()
    {
        // Outside place 1 the component removes itself, but Unity destroys it at the end of the
        // frame, so the lines below still run.
        if (commonVariables._currentPlace != 1)
        {
            Destroy(this);
        }
        _assist = new assistSystem[5];
        _health = 100;

        _once = false;
    }

    /// <summary>
    /// Guards the teardown so deletePhoton starts only once, even though Update keeps seeing race
    /// status 4 on every later frame.
    /// </summary>
    bool _once;
    // Update is called once per frame
    void Update () {
        if(commonVariables._cv_raceStatus == 4)
        {
            if(!_once)
            {
                _once = true;
                StartCoroutine(deletePhoton());
            }
        }
        else
        {
            if (_pv.isMine)
            {
                // On the owning client the transform view is handed the rigidbody's velocity and
                // the magnitude of its angular velocity every frame.
                _ptv.SetSynchronizedValues(_myRigid.velocity, _myRigid.angularVelocity.magnitude);
            }
            else
            {
                // Each remote value moves a fixed fraction toward its target per frame, 10 ×
                // deltaTime (15 for velocity). At 60 fps the factor is about 0.17, so a delay of 0
                // with target 1 becomes about 0.17 after one frame. Velocity aims at 1.2 times the
                // received speed, so a received 10 pulls it toward 12.
                _turnTransform.localRotation = Quaternion.Lerp(_turnTransform.localRotation, _turnRot, Time.deltaTime * 10f);
                _status._yAxis2Delay += (y2d - _status._yAxis2Delay) * 10f * Time.deltaTime;
                _status._xAxis2Delay += (x2d - _status._xAxis2Delay) * 10f * Time.deltaTime;
                _status._xAxisDelay += (xd - _status._xAxisDelay) * 10f * Time.deltaTime;
                _status._currentVelocity += (_vel * 1.2f - _status._currentVelocity) * 15f * Time.deltaTime;
            }
        }
      
	}

    IEnumerator deletePhoton()
    {
        // Clearing the observed entries first stops the views from referencing the transform and
        // animator views before those are destroyed. Each yield lets a frame pass between stages,
        // and the PhotonViews go last. Entries 0 and 1 of _pv must exist.
        _pv.ObservedComponents[0] = null;
        _pv.ObservedComponents[1] = null;
        _pv2.ObservedComponents[0] = null;
        yield return null;

        Destroy(_ptv);
        Destroy(_pav);
        yield return null;

        Destroy(_pv);
        Destroy(_pv2);
    }

    #region Network Sync値代入 //==============================================================================
    [PunRPC]
    public void syncCurrentRank(int _num, int _pos, float _time, int _lap)
    {
        // Records a time for player _num at position index _pos in the shared table and mirrors
        // position and lap into the checkpoint receiver. Column 0 of the same row is left to
        // syncFinalTime.
        commonVariables._timePlayer[_num, _pos] = _time;
        commonVariables._lapPlayer[_num] = _lap;
        _chkPtRcv._currentPos = _pos;
        _chkPtRcv._currentLap = _lap;
    }
    //レース終了時の時間を取得
    [PunRPC]
    public void syncFinalTime(int _num, float _time)
    {
        // Column 0 holds the finishing time, and setting race status 3 changes the shared race
        // state on each client that receives this.
        commonVariables._timePlayer[_num, 0] = _time;
        commonVariables._cv_raceStatus = 3;
    }
    [PunRPC]
    public void rankDataRefresh(int _num)
    {
        // Clears columns 1 onward for player _num but keeps column 0, so a finishing time written
        // by syncFinalTime survives the refresh. A table with one column leaves the loop empty.
        for (int a = 1; a < commonVariables._timePlayer.GetLength(1); a++)
        {
            commonVariables._timePlayer[_num, a] = 0f;
        }
        Debug.Log("#rank data refresh");
    }

    [PunRPC]
    public void syncEndDistance(int _num, float _dist)
    {
        // _num must be a valid index of _endDistance.
        commonVariables._endDistance[_num] = _dist;
    }
    #endregion //------------------------------------------------------------------------------------------------------------

    [PunRPC]
    public void fireWepL(bool _isCPU, Vector3 _vel, string _targetID, string _eCode)
    {
        // Both fire handlers only forward the shot data to the matching weapon's fireBulletSync,
        // keeping the left and right weapons separate.
        _wepL.fireBulletSync(_isCPU, _vel, _targetID, _eCode);
    }

    [PunRPC]
    public void fireWepR(bool _isCPU, Vector3 _vel, string _targetID, string _eCode)
    {
        _wepR.fireBulletSync(_isCPU, _vel, _targetID, _eCode);
    }

    [PunRPC]
    public void syncAssist(Vector3 _start, Vector3 _vec, string _name, float _pow, bool _addIgnore, PhotonMessageInfo info)
    {
        // Loads the prefab whose Resources path is _name and spawns it at _start unrotated. It
        // then credits the RPC sender as owner, optionally makes the bomb ignore this machine's
        // object, and launches it with an impulse of _vec.
        var bst = (GameObject)Instantiate(Resources.Load(_name), _start, Quaternion.identity);
        var sys = bst.GetComponent<nonHitBombSystem>();
        sys._pow = _pow;
        sys._owner = info.sender;
        if (_addIgnore)
        {
            sys._ignore = _status.gameObject;
        }
        bst.GetComponent<Rigidbody>().AddForce(_vec, ForceMode.Impulse);        
    }

    [PunRPC]
    public void syncAssistLaser(int _num) //leg用レーザー管理
    {
        // _num must be 0 to 4, and that slot must be filled after Start, since Start leaves all
        // five entries null.
        _assist[_num].syncSGC();
    }

    [PunRPC]
    public void syncMissile(int _num, Vector3 _start, Vector3 _force, Vector3 _vel)
    {
        _assist[_num].syncMissile(_num, _start, _force, _vel);
    }


    [PunRPC]
    public void syncAstRemain(bool isMain, int slot, int num)
    {
        // isMain picks the main or the sub remaining-count array, and slot must be in range for
        // the chosen one.
        if (isMain)
        {
            _status._astRemaining[slot] = num;
        }
        else
        {
            _status._astRemainingSub[slot] = num;
        }
    }

    [PunRPC]
    public void syncReverseShift(bool isMain)
    {
        _sManage.syncShift(isMain);
    }

    /// <param name="isMain"></param>
    /// <param name="type">0:body 1:waponL 2:waponR</param>
    [PunRPC]
    public void syncBuildData(bool isMain, int type)
    {
        // Only types 0 to 2 do anything. Every branch takes its code from row 0 of
        // presets.presetN, column 4 for the body and column 3 for either weapon. Main updates both
        // the build data and the builder's parts code before setting the rebuild flag; sub only
        // stores the sub code in the build data and sets the flag.
        if (isMain)
        {
            if (type == 0)
            {
                _buildData._partsCodeMain = presets.presetN[0, 4];
                _sManage._buildMachine._partsCode = presets.presetN[0, 4];
                _sManage._buildMachine._rebuildSw = true;
            }else if(type == 1)
            {
                _buildData._wepLCodeMain = presets.presetN[0, 3];
                _sManage._buildWepL._partsCode = presets.presetN[0, 3];
                _sManage._buildWepL._rebuildSw = true;
            }
            else if(type == 2)
            {
                _buildData._wepRCodeMain = presets.presetN[0, 3];
                _sManage._buildWepR._partsCode = presets.presetN[0, 3];
                _sManage._buildWepR._rebuildSw = true;
            }
        }
        else
        {
            if (type == 0)
            {
                _buildData._partsCodeSub = presets.presetN[0, 4];
                _sManage._buildMachine._rebuildSw = true;
            }
            else if (type == 1)
            {
                _buildData._wepLCodeSub = presets.presetN[0, 3];
                _sManage._buildWepL._rebuildSw = true;
            }
            else if (type == 2)
            {
                _buildData._wepRCodeSub = presets.presetN[0, 3];
                _sManage._buildWepR._rebuildSw = true;
            }
        }
    }

    #region ダメージ関係 //============================================================================
    //CPUのダメージは使わなくなってた
    [PunRPC]
    public void sendDamage(int dam, Vector3 vec, float weight, PhotonMessageInfo info)
    {
        // Damage is not applied here: the amount, shock direction and weight are stored on
        // statusManagement, overwriting any values still pending. sendDamageCPU does exactly the
        // same.
        _sManage._damageValue = dam;
        _sManage._shockVec = vec;
        _sManage._shockWeight = weight;
    }
    [PunRPC]
    public void sendDamageCPU(int dam, Vector3 vec, float weight, PhotonMessageInfo info)
    {
        _sManage._damageValue = dam;
        _sManage._shockVec = vec;
        _sManage._shockWeight = weight;
    }

    [PunRPC]
    public void sendHit()
    {
        // These two only raise shared UI flags, and sendHit and sendDam each set a different flag.
        commonVariables._uiHit = true;
    }
    [PunRPC]
    public void sendDam()
    {
        commonVariables._uiDam = true;
    }
    #endregion //------------------------------------------------------------------------------------------------------

    [PunRPC]
    public void sendSe(int _type, bool _option)
    {
        // Types 0 to 4 each select a sound, and _option reaches only the weapon and damage sounds.
        // Any other type plays nothing.
        if(_type == 0)
        {
            _sound.playBstSnd();
        }else if (_type == 1)
        {
            _sound.playSbstSnd();
        }
        else if (_type == 2)
        {
            _sound.playBrkSnd();
        }
        else if (_type == 3)
        {
            _sound.playWepSnd(_option);
        }else if (_type == 4)
        {
            _sound.playDamSnd(_option);
        }
    }


    #region OnPhotonSerializeView //----------------------------------------------------
    /// <summary>
    /// Write and read order must match field for field, with identical types, because ReceiveNext
    /// returns the 29 values in sent order. A mismatch shifts every later value, and a wrong cast
    /// throws.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Write
        if (stream.isWriting)
        {
            stream.SendNext(_status._currentHealth);
            stream.SendNext(_status._currentEnergy);
            stream.SendNext(_status._maxEnergy);
            stream.SendNext(_animCtrl.syncAnimCode);
            stream.SendNext(_turnTransform.localRotation);
            stream.SendNext(_wepL._bladeChkKey);
            stream.SendNext(_wepR._bladeChkKey);
            stream.SendNext(_status._yAxis2Delay);
            stream.SendNext(_status._xAxisDelay);
            stream.SendNext(_status._xAxis2Delay);
            stream.SendNext(_status._currentRank);
            stream.SendNext(_status._currentLap);
            stream.SendNext(_status._currentVelocity);
            stream.SendNext(_sManage._errBstTimer);
            stream.SendNext(_sManage._errDamTimer);
            stream.SendNext(_sManage._errOrTimer);

            stream.SendNext(_status._animBrake);
            stream.SendNext(_status._animBst);
            stream.SendNext(_status._animFireL);
            stream.SendNext(_status._animFireR);
            stream.SendNext(_status._animKamaeL);
            stream.SendNext(_status._animKamaeR);
            stream.SendNext(_status._animOr);
            stream.SendNext(_status._animReloadL);
            stream.SendNext(_status._animReloadR);

            stream.SendNext(_status._isLeftSnipe);
            stream.SendNext(_status._isSnipeMode);
            stream.SendNext(_status._standbyTimerL);
            stream.SendNext(_status._standbyTimerR);
         }
        // Read
        else
        {

            _status._currentHealth = (int)stream.ReceiveNext();
            _status._currentEnergy = (float)stream.ReceiveNext();
            _status._maxEnergy = (float)stream.ReceiveNext();
            _animCtrl.syncAnimCode = (string)stream.ReceiveNext();
            // Rotation, axis delays and velocity go into target fields rather than onto the
            // status, so Update can smooth them. xd is read before x2d, matching the write order.
            _turnRot = (Quaternion)stream.ReceiveNext();
            _wepL._bladeChkKey = (bool)stream.ReceiveNext();
            _wepR._bladeChkKey = (bool)stream.ReceiveNext();
            y2d = (float)stream.ReceiveNext();
            xd = (float)stream.ReceiveNext();
            x2d = (float)stream.ReceiveNext();
            _status._currentRank = (int)stream.ReceiveNext();
            _status._currentLap = (int)stream.ReceiveNext();
            _vel = (float)stream.ReceiveNext();
            _sManage._errBstTimer = (float)stream.ReceiveNext();
            _sManage._errDamTimer = (float)stream.ReceiveNext();
            _sManage._errOrTimer = (float)stream.ReceiveNext();

            _status._animBrake = (bool)stream.ReceiveNext();
            _status._animBst = (bool)stream.ReceiveNext();
            _status._animFireL = (bool)stream.ReceiveNext();
            _status._animFireR = (bool)stream.ReceiveNext();
            _status._animKamaeL = (bool)stream.ReceiveNext();
            _status._animKamaeR = (bool)stream.ReceiveNext();
            _status._animOr = (bool)stream.ReceiveNext();
            _status._animReloadL = (bool)stream.ReceiveNext();
            _status._animReloadR = (bool)stream.ReceiveNext();
            
            _status._isLeftSnipe = (bool)stream.ReceiveNext();
            _status._isSnipeMode = (bool)stream.ReceiveNext();
            _status._standbyTimerL = (float)stream.ReceiveNext();
            _status._standbyTimerR = (float)stream.ReceiveNext();
        }
    }
    #endregion//----------------------------------------------------------------------------

    //ModAssistControl----------------------------------------------------------------------
    [PunRPC]
    public void syncAssistMod(Vector3 _start, Vector3 _vec, string _name, float _pow, bool _addIgnore, PhotonMessageInfo info)
    {
        // Always spawns the hugeBomb1 prefab and passes _name to
        // ModAssistControl.AlterBombProperties. The returned bomb component then gets the same
        // power, owner, ignore and impulse setup as in syncAssist.
        var bst = (GameObject)Instantiate(Resources.Load("models/bullets/hugeBomb1"), _start, Quaternion.identity);
        var sys = ModAssistControl.AlterBombProperties(bst.GetComponent<nonHitBombSystem>(), _name);
        sys._pow = _pow;
        sys._owner = info.sender;
        if (_addIgnore)
        {
            sys._ignore = _status.gameObject;
        }
        bst.GetComponent<Rigidbody>().AddForce(_vec, ForceMode.Impulse);
    }

    //mod leg用
    [PunRPC]
    public void syncModMissile(int _num, Vector3 _start, Vector3 _force, Vector3 _vel)
    {
        // Same slot rules as syncMissile: _num indexes the five-slot array created in Start and is
        // also passed on.
        _assist[_num].syncModMissile(_num, _start, _force, _vel);
    }

}
