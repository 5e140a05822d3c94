/*
 * Drives the home screen: on start it restores the saved PlayFab id, asks PlayFab for the player's
 * profile and the CO, ST and CP balances to fill the text fields, loads dice data, starts a top
 * banner ad and hides every panel before deciding whether the update panel shows. A rating prompt
 * depends on the server-side RP balance. Each start adds 1, the prompt opens only when the
 * returned balance equals showRatingsPage, Later subtracts 4 and Rate adds 100. The other buttons
 * toggle panels, load scenes or open the store, and logout clears the saved credentials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Tapdaq;
using Facebook.Unity;

using PlayFab;
using PlayFab.ClientModels;
using PlayFab.DataModels;

using DeadMosquito.AndroidGoodies;


public class HomeSceneScript : MonoBehaviour {



    AuthenticationScript authenticationScript;

    public Text nameTextValue;
    public Text coinsTextValue;
    public Text staminasTextValue;
    public Text clickyPointsTextValue;

    public DiceController diceController;

    public GameObject Statistice_Notice_Button;

    public GameObject Rate_This_App_Page;

    public GameObject Update_Now_Page;

    public GameObject Privacy_Policy_Page;

    public GameObject Logout_Page;

    public GameObject Home_Scene_Loading_Page;

	
    
    /// <summary>
    /// Exact RP balance that makes the rating panel appear, checked in
    /// OnAddUserVirtualCurrencySuccess.
    /// </summary>
    public int showRatingsPage;
    /// <summary>
    /// Compared as a plain string with Application.version in CheckUpdate.
    /// </summary>
    public string latestVersion;






    /// <summary>
    /// Read from PlayerPrefs in Start, and empty when no id was saved or after logout cleared it.
    /// </summary>
    private string playfabId;

    // For Getting an IP Address
    private string JsonDataString;
    public string OriginalJsonSite;
    public Text CountryName;









    /// <summary>
    /// Runs before Start, so both lookups are done by the time Start calls
    /// diceController.LoadGameData. The lookup replaces any diceController assigned in the
    /// inspector.
    /// </summary>
    void Awake() {

        //finding the DiceController script so the buttons can work
        diceController = FindObjectOfType<DiceController>();

        authenticationScript = FindObjectOfType<AuthenticationScript>();

    }



    // Use this for initialization
    void Start () {

        

        playfabId = PlayerPrefs.GetString("SavePlayfabId", string.Empty);

        // Both coroutines run up to their first yield here and resume later. The loading panel
        // appears at once, and the RP request goes out about half a second after Start.
        StartCoroutine(ShowHomeSceneLoadingPageOnStart());
        StartCoroutine(ShowRateThisAppPage());




        RetrieveUserInfoFromPlayfabDatabase();
        



        Tapdaq.AdManager.Init();

        Tapdaq.AdManager.ShowBanner(TDBannerPosition.Top);
        



        diceController.LoadGameData();



        // These panels are hidden before CheckUpdate runs, so the update panel is visible only
        // when CheckUpdate turns it back on. The rating panel can still be turned on afterwards
        // because its request is sent 0.5 s later.
        Statistice_Notice_Button.SetActive(false);
        Rate_This_App_Page.SetActive(false);
        Update_Now_Page.SetActive(false);
        Privacy_Policy_Page.SetActive(false);
        Logout_Page.SetActive(false);



        CheckUpdate();
        
        





    }
	
	// Update is called once per frame
	void Update () {


    }

    //Go To Help Scene
    public void GoToHelpSceneButton() {
       
        UnityEngine.SceneManagement.SceneManager.LoadScene("HelpScene");

    }

    //Go To Payout Scene
    public void GoToPayoutSceneButton()
    {
        
        UnityEngine.SceneManagement.SceneManager.LoadScene("PayoutScene");

    }

    //GoToGameSceneButton

    public void GoToGameSceneButton()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
    }

    

    //GoToStatisticsSceneButton
    
    public void GoToStatisticsSceneButton() {

        // Only opens a notice panel; no scene is loaded.
        Statistice_Notice_Button.SetActive(true);

    }


    //closeStatisticeNoticeButton

    public void closeStatisticeNoticeButton() {

        Statistice_Notice_Button.SetActive(false);
    }



    //ContactUsButton
    public void ContactUsButton() {

        string subject = "";
        string message = "";
        string emailAddress = "support@diceroll.example";

        // Sends with an empty subject and body.
        AndroidNativeFunctions.SendEmail(subject, message, emailAddress);

    }


    //OpenPrivacyPolicyPageButton
    public void OpenPrivacyPolicyPageButton() {
        Privacy_Policy_Page.SetActive(true);
    }

    // ClosePrivacyPolicyPageButton
    public void ClosePrivacyPolicyPageButton() {
        Privacy_Policy_Page.SetActive(false);
    }

    //LaterButton
    public void LaterButton()
    {
        Rate_This_App_Page.SetActive(false);
        // Lowers the balance so the equality check can match again. With showRatingsPage 5 the
        // balance drops from 5 to 1, and the prompt returns after four more starts.
        DecrementFourRatingsPointsVirtualCurrency();
    }

    //RateButton

    public void RateButton()
    {
        // Moves RP well past the threshold, for example from 5 to 105. Later starts only add 1, so
        // the equality check no longer matches while the balance stays above it.
        IncrementHundredRatingsPointsVirtualCurrency();




        StartCoroutine(SendToPlayStoreWait());

        

    }






    /// <summary>
    /// Hides the rating panel and keeps the loading panel up for 2 s before opening the store and 1
    /// s after, then hides it. The RP grant from RateButton is not waited on.
    /// </summary>
    IEnumerator SendToPlayStoreWait() {


        Home_Scene_Loading_Page.SetActive(true);



        Rate_This_App_Page.SetActive(false);
        yield return new WaitForSeconds(2f);

        // android send to playstore
        AndroidNativeFunctions.OpenGooglePlay("com.BranoFen.DiceRoll");

        yield return new WaitForSeconds(1f);

        Home_Scene_Loading_Page.SetActive(false);



    }

 


    


    // PLAYFAB INCREMENT 50 COIN VIRTUAL CURRENCY
    void IncrementFiftyCoinVirtualCurrency() {


        // Adds 50 CO, and the success handler does nothing with the returned balance.
        var request = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = "CO",
            Amount = 50
        };
        PlayFabClientAPI.AddUserVirtualCurrency(request, OnIncrementFiftyCoinSuccess, OnIncrementFiftyCoinFailure);



    }
    void OnIncrementFiftyCoinSuccess(ModifyUserVirtualCurrencyResult result) {



    }
    void OnIncrementFiftyCoinFailure(PlayFabError error)
    {

        print(error.Error);
    }

    // PLAYFAB INCREMENT 100 RATEPOINTS VIRTUAL CURRENCY
    void IncrementHundredRatingsPointsVirtualCurrency() {


        var request = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = "RP",
            Amount = 100
        };
        PlayFabClientAPI.AddUserVirtualCurrency(request, OnIncrementHundredRatingsPointsSuccess, OnIncrementHundredRatingsPointsFailure);



    }
    void OnIncrementHundredRatingsPointsSuccess(ModifyUserVirtualCurrencyResult result) {



    }
    void OnIncrementHundredRatingsPointsFailure(PlayFabError error) {

        print(error.Error);
    }



    // PLAYFAB DECREMENT 4 RATEPOINTS VIRTUAL CURRENCY
    void DecrementFourRatingsPointsVirtualCurrency()
    {


        var request = new SubtractUserVirtualCurrencyRequest
        {
            VirtualCurrency = "RP",
            Amount = 4
        };
        PlayFabClientAPI.SubtractUserVirtualCurrency(request, OnSubtractUserVirtualCurrencySuccess, OnSubtractUserVirtualCurrencyFailure);



    }
    void OnSubtractUserVirtualCurrencySuccess(ModifyUserVirtualCurrencyResult result)
    {

        

    }
    void OnSubtractUserVirtualCurrencyFailure(PlayFabError error)
    {

        print(error.Error);
    }






    // Wait half second before showing the page
    IEnumerator ShowRateThisAppPage() {

        yield return new WaitForSeconds(0.5f);

        // Each home-scene start adds 1 RP. The rating decision uses the balance the server
        // returns, not a local count.
        var request = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = "RP",
            Amount = 1
        };
        PlayFabClientAPI.AddUserVirtualCurrency(request, OnAddUserVirtualCurrencySuccess, OnAddUserVirtualCurrencyFailure);
    }

    void OnAddUserVirtualCurrencySuccess(ModifyUserVirtualCurrencyResult result)
    {

        // Exact equality means the panel shows only on the start where the balance lands on the
        // threshold. With showRatingsPage 5, a balance of 5 shows it and 4 or 6 show nothing. A
        // failed request leaves the panel hidden.
        if (result.Balance == showRatingsPage)
        {
            Rate_This_App_Page.SetActive(true);
        }





    }
    void OnAddUserVirtualCurrencyFailure(PlayFabError error)
    {

        print(error.Error);
    }





    public void CheckUpdate() {

        print(latestVersion);

        print(latestVersion + " Latest Verion");



        // Any difference in the strings shows the panel, whether the running version is older or
        // newer. "1.2" against "1.3" shows it, while "1.3" against "1.3" hides it.
        if (Application.version != latestVersion ) {

            print("show update page");

            Update_Now_Page.SetActive(true);
        }
        else {
            print("Dont Show update page");

            Update_Now_Page.SetActive(false);
        }

      

    }



    //UpdateButton
    public void UpdateButton() {

        AndroidNativeFunctions.OpenGooglePlay("com.BranoFen.DiceRoll");

    }



    // LogoutButton
    public void LogoutButton() {
        Logout_Page.SetActive(true);
    }
    // ProceedUserLogoutButton
    public void ProceedUserLogoutButton() {


        // Overwrites the saved values with empty strings, so the next home Start reads an empty
        // PlayFab id.
        PlayerPrefs.SetString("SaveUserEmail", string.Empty);
        PlayerPrefs.SetString("SaveUserPassword", string.Empty);
        PlayerPrefs.SetString("SavePlayfabId", string.Empty);

        UnityEngine.SceneManagement.SceneManager.LoadScene("AuthenticationScene");



    }

    // CancelUserLogoutButton
    public void CancelUserLogoutButton() {
        Logout_Page.SetActive(false);
    }





    /// <summary>
    /// Shows the loading panel for a fixed half second at start, regardless of when the PlayFab
    /// data arrives.
    /// </summary>
    IEnumerator ShowHomeSceneLoadingPageOnStart()
    {
        Home_Scene_Loading_Page.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Home_Scene_Loading_Page.SetActive(false);
    }



    void RetrieveUserInfoFromPlayfabDatabase() {


        // Set on every retrieval before the request is sent, so the combined-info call goes to
        // this title.
        PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";

        // Only the profile, account info and virtual currency are requested. The success handler
        // reads the profile and currency parts.
        var request = new GetPlayerCombinedInfoRequest
        {
            PlayFabId = playfabId,

            InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            {

                GetCharacterInventories = false,
                GetCharacterList = false,
                GetPlayerProfile = true,
                GetPlayerStatistics = false,
                GetTitleData = false,
                GetUserAccountInfo = true,
                GetUserData = false,
                GetUserInventory = false,
                GetUserReadOnlyData = false,
                GetUserVirtualCurrency = true
            }
        };
        PlayFabClientAPI.GetPlayerCombinedInfo(request, OnGetPlayerCombinedInfoRequestSuccess, OnGetPlayerCombinedInfoRequestFailure);


    }
    void OnGetPlayerCombinedInfoRequestSuccess(GetPlayerCombinedInfoResult result)
    {



        // Reads the display name and the CO, ST and CP balances, then writes them to the four text
        // fields. The currency dictionary is indexed directly, so a missing key throws
        // KeyNotFoundException before any field is updated.
        Debug.Log("Get Player Combined Info Request Success");

        
        // Fetch User Name From Playfab Database
        string fetchedUserName = result.InfoResultPayload.PlayerProfile.DisplayName;
        
       

        // Fetch User Coins
        int fetchedCoins = result.InfoResultPayload.UserVirtualCurrency["CO"];
        
        // Fetch User Stamina
        int fetchedStamina = result.InfoResultPayload.UserVirtualCurrency["ST"];

        // Fetch User Clicky Points
        int fetchedClickyPoints = result.InfoResultPayload.UserVirtualCurrency["CP"];



        // Display User Name on Text
        nameTextValue.text = string.Empty + fetchedUserName;
        
        //Display User Coins On Text
        coinsTextValue.text = string.Empty + fetchedCoins;

        // Display User Stamina On Text
        staminasTextValue.text = string.Empty + fetchedStamina;

        // Display User Clicky Points On Text
        clickyPointsTextValue.text = string.Empty + fetchedClickyPoints;
    }
    /// <summary>
    /// Failure only logs, and the text fields keep whatever they showed before.
    /// </summary>
    void OnGetPlayerCombinedInfoRequestFailure(PlayFabError error)
    {
        Debug.LogWarning("Get Player Combined Info Request Failed");
        

        print(error.Error);
    }






}
