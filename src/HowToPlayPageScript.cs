using UnityEngine;

public class HowToPlayPageScript : MonoBehaviour {

    public GameObject How_To_Play_Page;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //CloseHowToPlayPageButton
    public void CloseHowToPlayPageButton() {
        // Only deactivates the page; it stays in the scene and can be reopened.
        How_To_Play_Page.SetActive(false);
    }
}
