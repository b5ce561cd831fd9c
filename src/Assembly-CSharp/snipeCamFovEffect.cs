/*
 * Drives the camera's field of view. When enabled, it first moves from its current value to
 * ModEngine._horizonFOV. After that, while ModPlayerParameter._canZoomSnipe holds, it moves
 * between that value and a floor of 5, following _isZoomed. Disabling restores 60 and clears the
 * zoom flags.
 */
using UnityEngine;

public class snipeCamFovEffect : MonoBehaviour
{
    public Camera _camera;
    bool _startEffect;
    public static bool _zoomLock;

    private void Update()
    {
        if (_startEffect)
        {
            _camera.fieldOfView -= Time.deltaTime * ModEngine._horizonSpeed;

            if (_camera.fieldOfView < ModEngine._horizonFOV)
            {
                _camera.fieldOfView = ModEngine._horizonFOV;
                _startEffect = false;
            }
        }

        if (ModPlayerParameter._canZoomSnipe && !_startEffect)
        {
            _zoomLock = true;

            if (ModPlayerParameter._isZoomed)
            {
                // Both directions move at _horizonSpeed degrees per second. With a speed of 20 and
                // a _horizonFOV of 40, zooming in takes 1.75 seconds to reach 5.
                _camera.fieldOfView -= Time.deltaTime * ModEngine._horizonSpeed;

                if (_camera.fieldOfView < 5f)
                {
                    _camera.fieldOfView = 5f;
                }
            }
            else
            {
                _camera.fieldOfView += Time.deltaTime * ModEngine._horizonSpeed;

                if (_camera.fieldOfView > ModEngine._horizonFOV)
                {
                    _camera.fieldOfView = ModEngine._horizonFOV;
                }
            }
        }
    }

    private void OnEnable()
    {
        _startEffect = true;
        ModPlayerParameter._isZoomed = false;
        _zoomLock = false;
    }

    private void OnDisable()
    {
        _camera.fieldOfView = 60f;
        _startEffect = false;
        ModPlayerParameter._isZoomed = false;
        _zoomLock = false;
    }
}
