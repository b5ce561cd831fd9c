/*
 * Sets gamepad rumble on each unpaused frame from two static strengths that other code writes:
 * _powOneshot, a pulse that loses one unit per second, and _pow, a steady level. A coroutine
 * started in Start picks the pad index that Update and the static stopVibration both use.
 */
using System.Collections;
using UnityEngine;
using XInputDotNetPure;

public class forcefeedbackManage : MonoBehaviour {
    public static float _pow;
	public static float _powOneshot;
    float _leftPow;
    float _rightPow;
	float _leftPow2;
	float _rightPow2;
    bool playerIndexSet = false;
    static PlayerIndex playerIndex;
    GamePadState prevState;

    void Start()
    {
        StartCoroutine(getVibrationState());
    }

    private IEnumerator getVibrationState()
    {
        while (true)
        {
            // After a scan, prevState holds the state of slot 3, the last slot read. This wait
            // holds only while that slot reports connected; otherwise all four slots are scanned
            // again, one per frame, and the last connected slot wins.
            while (playerIndexSet && prevState.IsConnected)
            {
                yield return null;
            }

            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                prevState = GamePad.GetState(testPlayerIndex);
                if (prevState.IsConnected)
                {
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
                yield return null;
            }
        }
    }

    public static void stopVibration()
    {
        GamePad.SetVibration(playerIndex, 0f, 0f);
    }

    void Update()
    {
        // While paused, nothing here runs, so the motors keep the last values they were given.
        if (commonVariables._isPause == false)
        {
            _powOneshot -= Time.deltaTime;

            if (_powOneshot > 3f)
            {
                _powOneshot = 3f;
            }
            else if (_powOneshot < 0f)
            {
                _powOneshot = 0f;
            }

            // Example: a pulse of 1.0 gives left 0.8 and right 1.0, while a pulse of 0.5 runs only
            // the right motor, at 0.5.
            if (_powOneshot > 0.8f)
            {
                _leftPow = (_powOneshot * 0.8f);
                _rightPow = _powOneshot;
            }
            else
            {
                _leftPow = 0f;
                _rightPow = _powOneshot;
            }

            _leftPow2 = (_pow * 0.8f);
            _rightPow2 = _pow;

            if (config._forcefeedback && commonVariables._currentPlace == 1 && (commonVariables._cv_raceStatus == 2 || commonVariables._cv_raceStatus == 3))
            {
                GamePad.SetVibration(playerIndex, _leftPow + _leftPow2, _rightPow + _rightPow2);
            }
            else
            {
                GamePad.SetVibration(playerIndex, 0f, 0f);
            }
        }
    }
}
