// Stand-in for the social sharing kit (the phone's share sheet). Nothing is posted: it prints what
// would be shared.
using UnityEngine;

public static class SocialNetworks {

	public static void ShareURL (string title, string url) {
		Debug.Log ("[share] " + title + ": " + url);
	}
}
