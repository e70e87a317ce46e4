// Stand-in for the game's score server: WWW prints the POST that it would send, URL and fields, and answers an empty
// text. Nothing is sent.
using System.Collections.Generic;

namespace UnityEngine {
	public class WWWForm {
		internal List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(fieldName + "=" + value); }
	}

	public class WWW {
		public string text = "";
		public string error;			// null: nothing is sent, so nothing fails
		public WWW(string url, WWWForm form) { Debug.Log("POST " + url + " " + string.Join("&", form.fields)); }
	}
}
