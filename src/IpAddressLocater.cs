/*
 * Downloads the JSON at OriginalJsonSite when the object starts. If there is no download error, it
 * stores the country and countryCode values in the public fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class IpAddressLocater : MonoBehaviour
{
    private string JsonDataString;
    public string OriginalJsonSite;
    public Text CountryName;

    public string userCountry;
    public string userCountryCode;



    IEnumerator Start()
    {


        WWW readingsite = new WWW(OriginalJsonSite);
        yield return readingsite;



        // On error both fields keep their previous values.
        if (string.IsNullOrEmpty(readingsite.error))
        {
            JsonDataString = readingsite.text;




            SimpleJSON.JSONNode readMyData = SimpleJSON.JSON.Parse(JsonDataString);

            userCountry = readMyData["country"];

            userCountryCode = readMyData["countryCode"];
        }


    }



}
