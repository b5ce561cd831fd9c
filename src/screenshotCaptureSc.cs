/*
 * Listens across scene loads for the cInput action css and saves a timestamped PNG under
 * persistentDataPath/screenshot. With either Shift key held it captures at twice the resolution;
 * otherwise it captures at normal size. _runningChk blocks a new capture until the running
 * coroutine clears it, after showing the saved panel for three seconds.
 */
using UnityEngine;
using System.Collections;

public class screenshotCaptureSc : MonoBehaviour
{
    private bool _runningChk;
    public GameObject _savedPanel;
    public TextMesh _savedText;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (cInput.GetKeyDown("css"))
            {
                // The flag is set right after the coroutine starts and cleared only at its end, so
                // presses during the roughly 3.5 seconds are ignored.
                if (!_runningChk) {
                    StartCoroutine(Capture2x());
                    _runningChk = true;
                }
            }
        }
        else if (cInput.GetKeyDown("css"))
        {
            if (!_runningChk)
            {
                StartCoroutine(Capture1x());
                _runningChk = true;
                Debug.Log("captured");
            }
        }
    }

    IEnumerator Capture1x()
    {
        // Realtime waits keep these delays running even when the time scale is zero.
        yield return new WaitForSecondsRealtime(0.5f);
        yield return new WaitForEndOfFrame();
        // The name is built from local time as day, month, year, then hour, minute, second.
        var fileName = Application.persistentDataPath + "/screenshot/" + System.DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".png";
        Application.CaptureScreenshot(fileName, 1);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        _savedPanel.SetActive(true);
        _savedText.text = "[SS saved]" + fileName;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSecondsRealtime(3.0f);
        _savedPanel.SetActive(false);
        _runningChk = false;
    }

    IEnumerator Capture2x()
    {
        // Same sequence as Capture1x, except that a supersize factor of 2 is passed to
        // CaptureScreenshot.
        yield return new WaitForSecondsRealtime(0.5f);
        yield return new WaitForEndOfFrame();
        var fileName = Application.persistentDataPath + "/screenshot/" + System.DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".png";
        Application.CaptureScreenshot(fileName, 2);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        _savedPanel.SetActive(true);
        _savedText.text = "[SS saved]" + fileName;
        yield return new WaitForEndOfFrame();
        yield return new WaitForSecondsRealtime(3.0f);
        _savedPanel.SetActive(false);
        _runningChk = false;
    }
}
