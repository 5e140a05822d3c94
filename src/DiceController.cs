/*
 * Copies the saved PlayFab id and e-mail from PlayerPrefs into public fields when LoadGameData is
 * called.
 */
using UnityEngine;

public class DiceController : MonoBehaviour {

    public string playfabId;
    public string userEmail;

    // Load the saved game data
    public void LoadGameData() {

        playfabId = PlayerPrefs.GetString("SavePlayfabId", string.Empty);
        // A missing key gives an empty string, and the console host saves only SavePlayfabId, so
        // this stays empty there.
        userEmail = PlayerPrefs.GetString("SaveUserEmail", string.Empty);

    }
}
