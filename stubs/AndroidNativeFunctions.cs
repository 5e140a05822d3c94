// Stand-in for the AndroidNativeFunctions phone plug-in: prints what the phone was asked to do.
using UnityEngine;

public static class AndroidNativeFunctions
{
    public static void SendEmail(string subject, string message, string emailAddress) {
        Debug.Log("Phone: send an e-mail to " + emailAddress + ", subject \"" + subject + "\", message \"" + message + "\"");
    }

    public static void OpenGooglePlay(string package) {
        Debug.Log("Phone: Google Play opened at " + package);
    }
}
