/*
 * Singleton driving the reagent and tray minigame. Start fills two parallel lists, reagent names
 * and bacterium tags, in the same colour order. SetRandomTray drops a finished colour from both
 * lists and from trays, then picks a random remaining colour. It sets activeReagentTag and passes
 * the reagent name to TrayActive. Pos and ParticlePlay use that tag and a target transform for the
 * tweens and effects.
 */
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public partial class ReagentsManager : MonoBehaviour
{
	public static ReagentsManager instance;

	public List<GameObject> reagents;
	public List<GameObject> trays;
	/// <summary>
	/// Index i here must match index i in listBacteriunmTag; SetRandomTray relies on this when it
	/// picks one index for both.
	/// </summary>
	public List<string> listReagentInactive = new List<string>();
	public List<string> listBacteriunmTag = new List<string>();
	public ParticleSystem particlePoint;
	
	public int countBacteriums;
	public string activeReagentTag;

	public int counterRed;
	public int counterBlue;
	public int counterGreen;

	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		listReagentInactive.Add("ReagentRed");
		listReagentInactive.Add("ReagentBlue");
		listReagentInactive.Add("ReagentGreen");
		
		listBacteriunmTag.Add("BacteriumRed");
		listBacteriunmTag.Add("BacteriumBlue");
		listBacteriunmTag.Add("BacteriumGreen");
	}
	 
	/// <summary>
	/// In Easy mode, countBacteriums wraps back to 0 once it exceeds 2.
	/// </summary>
	private void Update()
	{
		if (DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy)
			if (countBacteriums > 2)
				countBacteriums = 0;
	}

	public void SetTray(string name, string tag)
	{
	}
	
	/// <summary>
	/// The name and tag passed in must be the same colour, or the two lists fall out of step.
	/// </summary>
	public void SetRandomTray(string name, string tag)
	{
		AudioController.PlaySound("knopka");
		
		listReagentInactive.Remove(name);
		listBacteriunmTag.Remove(tag);
		
		// Removes the tray named "Tray" + name; for example "ReagentRed" removes "TrayReagentRed".
		for (int i = 0; i < trays.Count; i++)
			if (trays[i].name == "Tray" + name)
				trays.RemoveAt(i);
		
		// Once the last colour is removed, nothing is left to activate.
		if (listReagentInactive.Count == 0)
			return;
		
		// The int overload excludes the maximum, so with two colours left rnd is 0 or 1.
		int rnd = Random.Range(0, listReagentInactive.Count);
		
		string activeTray = listReagentInactive[rnd];
		activeReagentTag = listBacteriunmTag[rnd];
		
		TrayActive(activeTray);
	}
	
	private void ReagentBack(int i)
	{
	}
	
	
	public void Pos(Transform pos)
	{
		for (int i = 0; i < reagents.Count; i++)
		{
			if (reagents[i].tag == activeReagentTag)
			{
				// Moves each reagent carrying the active tag 0.6 up and right of pos and tilts it
				// 130° over 0.4 s.
				reagents[i].transform.DOMove(new Vector2(pos.position.x + 0.6f, pos.position.y + 0.6f), 0.4f);
				reagents[i].transform.DORotate(new Vector3(0f, 0f, 130f), 0.4f);
			}
		}
	}

	public void ParticlePlay(Transform pos, Color color)
	{
		particlePoint.gameObject.transform.position = pos.gameObject.transform.position;
		particlePoint.Play();
		particlePoint.startColor = color;
	}
}
