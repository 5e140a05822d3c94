using UnityEngine;

public class WhenWillIGetPaidScript : MonoBehaviour {

    public GameObject When_Will_I_Get_Paid_Page;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //CloseWhenWillIGetPaidPageButton
    public void CloseWhenWillIGetPaidPageButton()
    {
        // Only deactivates the page; it stays in the scene and can be reopened later.
        When_Will_I_Get_Paid_Page.SetActive(false);
    }
}
