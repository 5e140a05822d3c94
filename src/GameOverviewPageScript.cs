using UnityEngine;

public class GameOverviewPageScript : MonoBehaviour {

    public GameObject Game_Overview_Page;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //CloseGameOverviewPageButton
    public void CloseGameOverviewPageButton() {
        // Only deactivates the page; it stays in the scene and can be reopened.
        Game_Overview_Page.SetActive(false);
    }
}
