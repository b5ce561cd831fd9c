/*
 * A trigger zone. When a collider on layer 20 enters, it remembers that collider's parent, and on
 * the next Update, if _type is 1, it adds half of that machine's maximum energy and flashes the
 * camera.
 */
using UnityEngine;

public class courseBonusEffects : MonoBehaviour {

    public int _type;
    private int _startEffect;
    private GameObject _player;
    void OnTriggerEnter (Collider col){
        if (col.gameObject.layer == 20) {
            _startEffect = _type;
            _player = col.gameObject.transform.parent.gameObject;
            Debug.Log (_player.name);
        }
    }

    void Update () {
        if (_startEffect > 0) {
            if (_startEffect == 1) {
                _startEffect = 0;
                addEnergy ();
            }
        }
    }
    void addEnergy (){
        // The local player's energy is kept in static playerParameter and every other machine's in
        // its machineStatus; both are capped at the maximum, so 80 of 100 becomes 100, not 130.
        if (_player.GetComponent<statusManagement> ()._isMine) {
            playerParameter._currentEnergy += playerParameter._maxEnergy * 0.5f;
            if (playerParameter._currentEnergy > playerParameter._maxEnergy) {
                playerParameter._currentEnergy = playerParameter._maxEnergy;
            }
        } else {
            machineStatus _ms = _player.GetComponent<machineStatus> ();
            _ms._currentEnergy += _ms._maxEnergy * 0.5f;
            if (_ms._currentEnergy > _ms._maxEnergy) {
                _ms._currentEnergy = _ms._maxEnergy;
            }
        }
        Debug.Log ("#ADD EN");
        camFlash._flashSw = true;
    }



}
