// Stand-in for the NativeShare plug-in (not the device's share sheet): there is none here, so the share is
// logged.
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text)
    {
        Debug.Log("Share: " + text);
    }
}
