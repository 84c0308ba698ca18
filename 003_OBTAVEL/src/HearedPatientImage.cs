/*
 * One slot on the hearing panel, holding a patient type and a sprite that switches to the heard
 * sprite when SetHeared runs. Initialize must come first, because it caches the Image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HearedPatientImage : MonoBehaviour
{
	private Image _image;
	private Sprite _hearedSprite;
	
	public Action OnPatientHeared;
	
	public Corridor.ObstaclePatientType PatientType { get; private set; }
	public bool IsHeared { get; private set; }
	
	
	public void Initialize(Corridor.ObstaclePatientType typeToSet, Sprite personSprite, Sprite hearedSprite)
	{
		PatientType = typeToSet;
		_image = GetComponent<Image>();
		_image.sprite = personSprite;
		_hearedSprite = hearedSprite;
		IsHeared = false;
	}

	public void SetHeared()
	{
		IsHeared = true;
		_image.sprite = _hearedSprite;
		// The panel subscribes here to check whether every slot is now heard.
		OnPatientHeared?.Invoke();
	}
}
