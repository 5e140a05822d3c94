using UnityEngine;

public class WhySubmitButtonIsLockedScript : MonoBehaviour {

    public GameObject Why_Submit_Button_Is_Locked_Page;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //CloseWhySubmitButtonIsLockedPage
    public void CloseWhySubmitButtonIsLockedPage() {
        // Only deactivates the page; it stays in the scene and can be reopened later.
        Why_Submit_Button_Is_Locked_Page.SetActive(false);
    }
}
