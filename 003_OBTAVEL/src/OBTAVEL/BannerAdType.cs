/*
 * Four ad formats; Small is zero, so it is the default.
 */
using UnityEngine;
using OBTAVEL.Core;

namespace OBTAVEL{
	public enum BannerAdType{
		Small,
		Interstitial,
		Rewarded,
		Native
	}
}
