using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InternetConnectionCheck : MonoBehaviour {
  
	// call this on the first scene
	IEnumerator checkInternetConnection()
	{
		while (true) {
			WWW www = new WWW("http://google.com");
			yield return new WaitForSeconds(2.5f);
			print (www.bytesDownloaded);



			if(www.bytesDownloaded> 12000) 
			{
				print ("Connected");

			} 
			else 
			{
				print ("No connection");


				UnityEngine.SceneManagement.SceneManager.LoadScene ("NoConnectionScene");
			}
			yield return new WaitForSeconds(15f);
		}


	}



	void Start()
	{
		StartCoroutine(checkInternetConnection());
	}







}
