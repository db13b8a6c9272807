// Stand-in for the device's share sheet: the text and the image handed to it are recorded.
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D image)
    {
        Host.Record("share", message + (image != null ? string.Format(" [image {0}x{1}]", image.width, image.height) : ""));
    }
}
