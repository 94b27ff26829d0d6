// Stand-in for the native share plugin's NativeShare component (plugin not available here).
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text)
    {
        Debug.Log("NativeShare.ShareScreenshotWithText(" + text + ")");
    }
}
