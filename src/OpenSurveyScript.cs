/*
 * Opens a fixed survey preview address in the browser when the component starts; OpenSurvey only
 * logs.
 */
using UnityEngine;
using System.Collections;

public class OpenSurveyScript : MonoBehaviour {
	
	
	private void Start(){
		Application.OpenURL("https://system.enalyzer.com/root/surveymanagement/survey/preview/?mode=0&projectID={SURVEY_PROJECT_ID}");
	}
	
	
	private void Update() {
		
	}
	
	
	public IEnumerator OpenSurvey() {
		
		Debug.Log ("Something Happened");
		
		yield return null;
	}
	
}
