using UnityEngine;

public class HowDoIGetPaidScript : MonoBehaviour {

    public GameObject How_Do_I_Get_Paid_Page;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //CloseHowDoIGetPaidPageButton
    public void CloseHowDoIGetPaidPageButton() {
        // Only deactivates the page; it stays in the scene and can be reopened.
        How_Do_I_Get_Paid_Page.SetActive(false);
    }
}
