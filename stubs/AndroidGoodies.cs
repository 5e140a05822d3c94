// Stand-in for the DeadMosquito.AndroidGoodies phone plug-in: the phone's granted permissions, its settings and the app's package.
using System.Collections.Generic;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
    public static class AGPermissions
    {
        // The permissions the user granted in the phone's settings; the host's grant command fills it.
        public static readonly HashSet<string> Granted = new HashSet<string>();

        public static bool IsPermissionGranted(string permission) {
            return Granted.Contains(permission);
        }
    }

    public static class AGSettings
    {
        public static void OpenApplicationDetailsSettings(string package) {
            Debug.Log("Phone: app details settings of " + package + " opened");
        }
    }

    public static class AGDeviceInfo
    {
        // The app's package, as the host sets it.
        public static string Package;

        public static string GetApplicationPackage() {
            return Package;
        }
    }
}
