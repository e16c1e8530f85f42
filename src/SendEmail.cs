/*
 * Builds a mailto URL with a feedback subject and a body stamped with device model, OS, app
 * identifier and version, then opens it.
 */
using System;
using UnityEngine;

public class SendEmail : MonoBehaviour {
	public void EmailUs() {
		string email = "support@mail.example";
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION");
        string body = MyEscapeURL("Please Enter your message here" + "\n\n\n\n________\n\n" +
            "Please Do Not Modify This\n\n" +
            "Model: " + SystemInfo.deviceModel + "\n\n" +
            "OS: " + SystemInfo.operatingSystem + "\n\n" +
            "App: " + Application.identifier + "\n\n" +
            "Version: " + Application.version + "\n\n" +
            "________"
        );

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	string MyEscapeURL (string url) {
		// EscapeURL turns spaces into plus signs, and mailto does not read + as a space, so they
		// become %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
