using UnityEngine;

public class HowToGetMoreStaminaScript : MonoBehaviour {

    public GameObject How_To_Get_More_Stamina_Page;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    //CloseHowToGetMoreStaminaPageButton
    public void CloseHowToGetMoreStaminaPageButton() {
        // Only deactivates the page; it stays in the scene and can be reopened later.
        How_To_Get_More_Stamina_Page.SetActive(false);
    }
}
