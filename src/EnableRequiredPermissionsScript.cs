/*
 * Polls every two seconds whether the Android fine-location permission is granted. It shows a
 * permissions page while the permission is missing and hides it once granted, and it offers a
 * button that opens the app's system settings page.
 */
using UnityEngine;

public class EnableRequiredPermissionsScript :  MonoBehaviour {

 

    public GameObject Enable_Required_Permissions_Page;

    // Use this for initialization
    void Start () {

        Enable_Required_Permissions_Page.SetActive(false);
        EnableRequiredPermissionsCheck();



    }

    // Update is called once per frame
    void Update () {
		
	}
    

    void EnableRequiredPermissionsCheck() {



        // This is rescheduled before the check, so the two-second poll repeats no matter which
        // branch runs.
        Invoke("EnableRequiredPermissionsCheck", 2.0f);


        if (DeadMosquito.AndroidGoodies.AGPermissions.IsPermissionGranted("android.permission.ACCESS_FINE_LOCATION")) {
            
            Enable_Required_Permissions_Page.SetActive(false);

        }
        else {
            Enable_Required_Permissions_Page.SetActive(true);
        }




    }



    public void GoToSettingsButton() {   

        DeadMosquito.AndroidGoodies.AGSettings.OpenApplicationDetailsSettings(DeadMosquito.AndroidGoodies.AGDeviceInfo.GetApplicationPackage());

    }

   

}
