// Stand-in for the phone's native side that the scripts reach through AndroidJavaClass: the sign-in app, the ad service
// and the app launcher are not here. The ids come from a setting, the environment variables GAME_ID and PLAYER_ID
// ("-1" when unset, that is not signed in); every other call is printed with its arguments.
using System;

namespace UnityEngine {
	public class AndroidJavaClass {
		public AndroidJavaClass(string className) {}

		public T CallStatic<T>(string methodName, params object[] args) {	// GetGameID, GetPlayerID
			string id = Environment.GetEnvironmentVariable(methodName == "GetGameID" ? "GAME_ID" : "PLAYER_ID") ?? "-1";
			Debug.Log("native " + methodName + "() -> " + id);
			return (T)(object)id;
		}

		public void CallStatic(string methodName, params object[] args) {
			Debug.Log("native " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
