/*
 * Gathers the device identifier, bundle identifier and app version into a record and queues it. A
 * coroutine then posts the queued records one at a time as multipart form fields to a fixed web
 * endpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SELRETEC_Analytics_UserData
{
	public string userID = "";
	public string appID = "";
	public string appVersion = "";
}

public class SELRETECAnalytics: Singleton<SELRETECAnalytics> {
	public Queue<SELRETEC_Analytics_UserData> userDataQueue = new Queue<SELRETEC_Analytics_UserData> ();

	public void SendUserData(){
		SELRETEC_Analytics_UserData userData = new SELRETEC_Analytics_UserData ();
		userData.userID = SystemInfo.deviceUniqueIdentifier;
		userData.appID = Application.identifier;
		userData.appVersion = Application.version;

		userDataQueue.Enqueue (userData);
		StartCoroutine (UploadUserData ());
	}

	IEnumerator UploadUserData() {

		if (userDataQueue.Count > 0) {

			SELRETEC_Analytics_UserData userData = userDataQueue.Dequeue ();

			List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
			formData.Add(new MultipartFormDataSection("UserID", userData.userID));
			formData.Add(new MultipartFormDataSection("AppID", userData.appID));
			formData.Add(new MultipartFormDataSection("AppVersion", userData.appVersion));

			string url="https://selretec.example/selretec/analytics_userdata.php";

			UnityWebRequest www = UnityWebRequest.Post (url, formData);
			yield return www.SendWebRequest();

			// After a success the coroutine restarts itself while records remain. After a network
			// or HTTP error it stops; that record is already dequeued and is not retried, and
			// later records wait until the next SendUserData call starts a new upload.
			if (www.isNetworkError || www.isHttpError) {
				Debug.Log(www.error);
			}else {
				Debug.Log("Form upload complete!");

				if (userDataQueue.Count > 0) {
					StartCoroutine (UploadUserData ());
				}
			}
			www.Dispose();
		}
	}
}
