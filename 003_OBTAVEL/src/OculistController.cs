/*
 * Plays the same opening voice clip as the dandruff minigame.
 */
using DG.Tweening;
using UnityEngine;
using OBTAVEL.Audio;

public class OculistController : MonoBehaviour {

	void Start () {
        AudioControllerBase.PlayVoice("hp-11");
	}
}
