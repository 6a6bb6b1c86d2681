// Stand-in for the VR ad SDK (a rewarded video ad shown on a cube in the 3D scene). No ad is
// fetched or played: a copy of the ad prefab reports itself loaded as soon as it starts, and
// StartCubeMode reports the video started, then, one second of real time later (counted with
// Time.unscaledDeltaTime, so it runs while the revive panel has stopped time), the reward
// finished when the prefab's CubeSettings.isReward is set. OnAdFailed is never raised.
//
// The prefab is: a root object (any name) with CubeSettings; its child "CubeAd" with
// AdvrEventSystem and CubeManager; CubeAd's child "Front" (the cube's front face, which
// RewardDemoScript hides when the video starts). RewardDemoScript finds CubeSettings on the root
// with GetComponent, AdvrEventSystem and CubeManager with GetComponentInChildren, and Front with
// FindChild("CubeAd").FindChild("Front").
using System;
using UnityEngine;

/// <summary>The SDK's events for one ad.</summary>
public class AdvrEventSystem : MonoBehaviour {

	public event Action OnAdLoaded;
#pragma warning disable CS0067	// never raised: the stand-in's ads always load
	public event Action OnAdFailed;
#pragma warning restore CS0067
	public event Action OnVideoStart;
	public event Action OnRewardFinished;

	internal void ReportAdLoaded () {
		Debug.Log ("[vr ad] loaded");
		if (OnAdLoaded != null) OnAdLoaded ();
	}

	internal void ReportVideoStart () {
		Debug.Log ("[vr ad] video start");
		if (OnVideoStart != null) OnVideoStart ();
	}

	internal void ReportRewardFinished () {
		Debug.Log ("[vr ad] reward video finished");
		if (OnRewardFinished != null) OnRewardFinished ();
	}
}

/// <summary>The ad's settings, on the prefab's root.</summary>
public class CubeSettings : MonoBehaviour {

	public bool isReward;
}

/// <summary>Runs one ad: loaded on Start, played by StartCubeMode.</summary>
public class CubeManager : MonoBehaviour {

	const float videoLength = 1f;

	AdvrEventSystem events;
	CubeSettings settings;
	bool playing;
	float played;

	void Start () {
		FindParts ();
		if (events != null) events.ReportAdLoaded ();
	}

	public void StartCubeMode () {
		playing = true;
		played = 0f;
		if (events != null) events.ReportVideoStart ();
	}

	void Update () {
		if (!playing) return;
		played += Time.unscaledDeltaTime;
		if (played < videoLength) return;
		playing = false;
		if (settings != null && settings.isReward && events != null) events.ReportRewardFinished ();
	}

	// Looked up on this copy when it starts (never kept from the prefab): on this object or one
	// above it. StartCubeMode comes only after the load that Start reports.
	void FindParts () {
		events = FindUp<AdvrEventSystem> ();
		settings = FindUp<CubeSettings> ();
	}

	T FindUp<T> () where T : Component {
		for (Transform t = transform; t != null; t = t.parent) {
			T found = t.GetComponent<T> ();
			if (found != null) return found;
		}
		return null;
	}
}
