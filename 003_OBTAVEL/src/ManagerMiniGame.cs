/*
 * Singleton kept across scene loads. It restores the win counter from the PlayerPrefs key
 * "CounterWin". It also holds the static isStrtCorridor flag, which UICabinet toggles.
 */
using UnityEngine;

public class ManagerMiniGame : MonoBehaviour
{
	public static ManagerMiniGame instance;
	
	public float rndMinigame;
	public int counterWin;
	
	public static bool isStrtCorridor = true;
	
	private void Awake()
	{
		if (PlayerPrefs.HasKey("CounterWin"))
			counterWin = PlayerPrefs.GetInt("CounterWin");
		
		instance = this;
	}
	
	/// <summary>
	/// Saves counterWin as it stands and does not increment it, so callers must change the field
	/// first.
	/// </summary>
	public void IncrementWin() => 
		PlayerPrefs.SetInt("CounterWin", counterWin);

	private void Start() => 
		DontDestroyOnLoad(gameObject);
}
