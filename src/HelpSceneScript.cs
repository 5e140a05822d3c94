/*
 * Runs a help menu scene. On start it initialises the ad manager, hides the banner and hides all
 * six help pages. Each button handler then activates one page, and the back button loads the home
 * scene.
 */
using UnityEngine;

using Tapdaq;

public class HelpSceneScript : MonoBehaviour {

    public GameObject Game_Overview_Page;
    public GameObject How_To_Play_Page;
    public GameObject How_To_Get_More_Stamina_Page;
    public GameObject When_Will_I_Get_Paid_Page;
    public GameObject How_Do_I_Get_Paid_Page;
    public GameObject Why_Submit_Button_Is_Locked_Page;


    // Use this for initialization
    void Start ()
    {
        //init tapdaq
        AdManager.Init();

        //hide banner
        AdManager.HideBanner();

        // Every page starts hidden so the menu shows first. Any unassigned page field makes this
        // throw and stops the remaining pages from being hidden.
        Game_Overview_Page.SetActive(false);
        How_To_Play_Page.SetActive(false);
        How_To_Get_More_Stamina_Page.SetActive(false);
        When_Will_I_Get_Paid_Page.SetActive(false);
        How_Do_I_Get_Paid_Page.SetActive(false);
        Why_Submit_Button_Is_Locked_Page.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // BackButton
    public void GoBackToHomeScene()
    {
        // Loading by name needs HomeScene listed in the build settings.
        UnityEngine.SceneManagement.SceneManager.LoadScene("HomeScene");
    }

    //OpenGameOverviewPageButton
    public void OpenGameOverviewPageButton()
    {
        // Opening a page leaves the other pages as they are, so several can be active at once.
        Game_Overview_Page.SetActive(true);
    }

    //OpenHowToPlayPageButton
    public void OpenHowToPlayPageButton()
    {
        How_To_Play_Page.SetActive(true);
    }

    //OpenHowToGetMoreStaminaPageButton
    public void OpenHowToGetMoreStaminaPageButton() {
        How_To_Get_More_Stamina_Page.SetActive(true);
    }

    //OpenWhenWillIGetPaidPageButton
    public void OpenWhenWillIGetPaidPageButton() {
        When_Will_I_Get_Paid_Page.SetActive(true);
    }

    //OpenHowDoIGetPaidPageButton
    public void OpenHowDoIGetPaidPageButton() {
        How_Do_I_Get_Paid_Page.SetActive(true);
    }

    //OpenWhySubmitButtonIsLockedPage
    public void OpenWhySubmitButtonIsLockedPage() {
        Why_Submit_Button_Is_Locked_Page.SetActive(true);
    }
}
