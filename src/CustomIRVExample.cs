/*
 * Runs a custom internet reachability check: Start takes the verifier component on the same
 * object, installs its own response checker, subscribes to status changes and logs the setup. The
 * verifier then passes fetched responses to verifyNetCheckData and reports changes through
 * netStatusChanged. Every message goes to the Unity console and to a log string that OnGUI draws
 * under the current status each frame.
 */
using UnityEngine;

[RequireComponent(typeof(Assets.InternetReachabilityVerifier.InternetReachabilityVerifier))]
public class CustomIRVExample: MonoBehaviour {

	private Assets.InternetReachabilityVerifier.InternetReachabilityVerifier irv;
	
	private Vector2 logScrollPosition;
	private string log = "";
	
	void Start() {
		irv = GetComponent<Assets.InternetReachabilityVerifier.InternetReachabilityVerifier>();
		// Plain assignment replaces any earlier verifier delegate, while the status callback is
		// added with += and removed again in OnDestroy.
		irv.customMethodVerifierDelegate = verifyNetCheckData;
		irv.statusChangedDelegate += netStatusChanged;
		
		logThis("CustomIRVExample log:\n");
		logThis("Selected method: " + irv.captivePortalDetectionMethod);
		logThis("Custom Method URL: " + irv.customMethodURL);
		logThis("Custom Method Expected Data: " + irv.customMethodExpectedData);
		if (irv.customMethodVerifierDelegate != null) {
			logThis("Using custom method verifier delegate.");
		}
		if (irv.customMethodURL.Contains("caldanor.com")) {
			logThis("WARNING - You're using the default value for Custom Method URL specified in example scene. It has no guarantee of being up and running. Please use your own custom URL.\n");			
		}
	}
	
	void OnDestroy() {
		irv.statusChangedDelegate -= netStatusChanged;
	}
	
	bool verifyNetCheckData(WWW www, string customMethodExpectedData) {
		// An empty expected string would match any text through Contains, so null or empty counts
		// as a failed check.
		if (customMethodExpectedData == null || customMethodExpectedData.Length == 0) {
			logThis("Custom verifyNetCheckData - Null or empty customMethodExpectedData!");
			return false;
		}
	
		// Substring match: expected "OK" passes for a body of "status: OK".
		bool result = www.text.Contains(customMethodExpectedData);
		
		logThis("Custom verifyNetCheckData - result:" + result
			+ ", customMethodExpectedData:" + customMethodExpectedData
			+ ", www.text:" + www.text);
		
		return result;
	}
		
	void netStatusChanged(Assets.InternetReachabilityVerifier.InternetReachabilityVerifier.Status newStatus) {
		logThis("Net status changed: " + newStatus);
		
		if (newStatus == Assets.InternetReachabilityVerifier.InternetReachabilityVerifier.Status.Error) {
			string lastError = irv.lastError;
			logThis("Error: " + lastError);
			if (lastError.Contains("no crossdomain.xml")) {
				logThis("See http://docs.unity3d.com/Manual/SecuritySandbox.html - You should also check WWW Security Emulation Host URL of Unity Editor in Edit->Project Settings->Editor");
			}
		}
	}
	
	void OnGUI() {
		GUI.color = new Color(0.9f, 0.95f, 1f);
		GUILayout.Label("Caldanor InternetReachabilityVerifier for Unity");
		
		GUILayout.BeginHorizontal();
		GUI.color = new Color(0.7f, 0.8f, 0.9f);
		GUILayout.Label("Status: ");
		GUI.color = Color.white;
		GUILayout.Label(""+irv.status);
		GUILayout.EndHorizontal();
		
		// The scroll position is kept in a field so it survives between OnGUI calls.
		logScrollPosition = GUILayout.BeginScrollView (logScrollPosition);
		GUILayout.Label(log);
		GUILayout.EndScrollView ();
	}
	
	void logThis(string message) {
		// A message that already ends in a newline leaves a blank line in the on-screen log.
		log += message + "\n";
		Debug.Log(message, this);
	}
}
