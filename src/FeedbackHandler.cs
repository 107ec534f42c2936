/*
 * Sends survey answers to a web server as one GET request. SendFeedback runs the
 * SendFeedbackToServer coroutine on NewComicInputHandler.Instance, because this static class has
 * no MonoBehaviour of its own to start it. The coroutine builds the query through AddData and only
 * logs a failed request; it has no retry and returns no result.
 */
using UnityEngine;
using System.Timers;
using System.Collections;
using System.Collections.Generic;

public class FeedbackHandler {

	static public string Address = "http://survey.example/pages/survey.php";
	
	static public void SendFeedback(string rating, string tablet, string phone, string desktop, string steam, string price, string comment){
		Debug.Log("Sending feedback data");
		NewComicInputHandler.Instance.StartCoroutine( SendFeedbackToServer(rating, tablet, phone, desktop, steam, price, comment) );
	}

	
	static IEnumerator SendFeedbackToServer(string rating, string tablet, string phone, string desktop, string steam, string price, string comment){
        string url = Address + "?" +
        	AddData("rating", rating) +
        	AddData("tablet", tablet) +
        	AddData("phone", phone) +
        	AddData("desktop", desktop) + 
			AddData("steam", steam) + 
			AddData("price", price) + 
			AddData("comment", comment);

        WWW request = new WWW(url);
        yield return request;

        if (request.error != null){
            Debug.Log("ERROR: " + request.error);
        }
    }

    /// <summary>
    /// Every pair starts with "&amp;", so the query reads "?&amp;rating=...". A null value still
    /// sends its key with an empty value, as in "&amp;phone=", and any other value is URL-escaped.
    /// </summary>
    static string AddData(string name, string value){
        return "&" + name + "=" + (value != null ? WWW.EscapeURL(value) : "");
    }
}
