/*
 * Checks connectivity every fifteen seconds by fetching a web page, and switches to a
 * no-connection scene whenever the request reports an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InternetConnectionCheck : MonoBehaviour {
  
	// call this on the first scene
	IEnumerator checkInternetConnection()
	{
		while (true) {
			WWW www = new WWW("http://google.com");
			yield return www;
			print (www.bytesDownloaded);



			if(string.IsNullOrEmpty(www.error)) 
			{
				print ("Connected");

			} 
			else 
			{
				print ("No connection");


				UnityEngine.SceneManagement.SceneManager.LoadScene ("NoConnectionScene");
			}
			www.Dispose();
			// Waiting only after disposing keeps at most one request open at a time.
			yield return new WaitForSeconds(15f);
		}


	}



	void Start()
	{
		StartCoroutine(checkInternetConnection());
	}







}
