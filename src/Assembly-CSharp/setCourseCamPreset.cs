/*
 * Applies a per-course look once, when the scene starts. Start reads the static course number, and
 * the matching preset writes eye-adaptation values into the tonemapping component. Courses 2 to 6
 * also get color-grading values. Each preset then activates one entry of _corseParticle. A number
 * outside 1 to 6 leaves both the component and the particles untouched.
 */
using UnityEngine;
using UnityStandardAssets.CinematicEffects;

public class setCourseCamPreset : MonoBehaviour
{
    public UnityStandardAssets.CinematicEffects.TonemappingColorGrading _grading;
    /// <summary>
    /// Entries are shared between courses: 1, 3 and 6 use entry 0, course 2 uses entry 1, and
    /// courses 4 and 5 use entry 2, so all six presets need three entries.
    /// </summary>
    public GameObject[] _corseParticle;
    public bool _isSpecterCam;

    private void Start()
    {
        // The course number is read only here, so changing it later does not apply another preset.
        if (commonVariables._currentCourseNumber == 1)
        {
            setCourse01();
        }
        else if (commonVariables._currentCourseNumber == 2)
        {
            setCourse02();
        }
        else if (commonVariables._currentCourseNumber == 3)
        {
            setCourse03();
        }
        else if (commonVariables._currentCourseNumber == 4)
        {
            setCourse04();
        }
        else if (commonVariables._currentCourseNumber == 5)
        {
            setCourse05();
        }
        else if (commonVariables._currentCourseNumber == 6)
        {
            setCourse06();
        }
    }

    /// <summary>
    /// Only eye adaptation is set here, so color grading stays as the component was configured.
    /// </summary>
    private void setCourse01()
    {
        // Each settings block is read whole, changed and assigned back to _grading, so any field
        // not set here keeps the value the component already had.
        var eyeAdaptation = _grading.eyeAdaptation;
        eyeAdaptation.middleGrey = 0.04f;
        eyeAdaptation.min = -2f;
        eyeAdaptation.max = 2f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        if (_corseParticle.Length > 0)
            _corseParticle[0].SetActive(true);
    }

    private void setCourse02()
    {
        var eyeAdaptation = _grading.eyeAdaptation;
        eyeAdaptation.middleGrey = 0.15f;
        eyeAdaptation.min = -2f;
        eyeAdaptation.max = 2f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        var colorGrading = _grading.colorGrading;
        colorGrading.basics.saturation = 1.15f;
        colorGrading.basics.value = 1.05f;
        _grading.colorGrading = colorGrading;

        if (_corseParticle.Length > 0)
            _corseParticle[1].SetActive(true);
    }

    private void setCourse03()
    {
        // Courses 3 and 4 narrow the adaptation range to -1..1, where the other courses use -2..2.
        var eyeAdaptation = _grading.eyeAdaptation;
        eyeAdaptation.middleGrey = 0.09f;
        eyeAdaptation.min = -1f;
        eyeAdaptation.max = 1f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        var colorGrading = _grading.colorGrading;
        colorGrading.basics.saturation = 1.10f;
        colorGrading.basics.value = 1.05f;
        _grading.colorGrading = colorGrading;

        if (_corseParticle.Length > 0)
            _corseParticle[0].SetActive(true);
    }

    private void setCourse04()
    {
        var eyeAdaptation = _grading.eyeAdaptation;
        eyeAdaptation.middleGrey = 0.10f;
        eyeAdaptation.min = -1f;
        eyeAdaptation.max = 1f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        // Only this preset also sets contrast, gain and gamma; the others leave those as
        // configured.
        var colorGrading = _grading.colorGrading;
        colorGrading.basics.saturation = 1.10f;
        colorGrading.basics.value = 1.05f;
        colorGrading.basics.contrast = 1.05f;
        colorGrading.basics.gain = 1f;
        colorGrading.basics.gamma = 1f;
        _grading.colorGrading = colorGrading;

        if (_corseParticle.Length > 0)
            _corseParticle[2].SetActive(true);
    }

    private void setCourse05()
    {
        // Uses the same eye-adaptation values as course 1, with color grading added.
        var eyeAdaptation = _grading.eyeAdaptation;
        eyeAdaptation.middleGrey = 0.04f;
        eyeAdaptation.min = -2f;
        eyeAdaptation.max = 2f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        var colorGrading = _grading.colorGrading;
        colorGrading.basics.saturation = 1.10f;
        colorGrading.basics.value = 1.05f;
        _grading.colorGrading = colorGrading;

        if (_corseParticle.Length > 0)
            _corseParticle[2].SetActive(true);
    }

    private void setCourse06()
    {
        var eyeAdaptation = _grading.eyeAdaptation;
        // Has the lowest middle grey of the six presets and the highest saturation, with value
        // held at 1.0.
        eyeAdaptation.middleGrey = 0.03f;
        eyeAdaptation.min = -2f;
        eyeAdaptation.max = 2f;
        eyeAdaptation.speed = 1.5f;
        _grading.eyeAdaptation = eyeAdaptation;

        var colorGrading = _grading.colorGrading;
        colorGrading.basics.saturation = 1.2f;
        colorGrading.basics.value = 1.0f;
        _grading.colorGrading = colorGrading;

        if (_corseParticle.Length > 0)
            _corseParticle[0].SetActive(true);
    }
}
