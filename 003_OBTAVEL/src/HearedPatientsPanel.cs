/*
 * Holds the hearing panel slots, assigns each one a patient type and sprite, answers type lookups
 * for Corridor, and raises OnAllPatientsHeared once every slot reports heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HearedPatientsPanel : MonoBehaviour
{
	[SerializeField] private List<HearedPatientImage> _hearedPatientsImages;
	[SerializeField] private List<CorridorPatientSprite> _availablePatientsSprites;

	[SerializeField] private Sprite _hearedPatientSprite;

	public Action OnAllPatientsHeared;
	
	public int ImagesCount => _hearedPatientsImages.Count;
	
	/// <summary>
	/// A count mismatch is only logged. With fewer types than images, the indexing below throws;
	/// with more, the extra types are ignored.
	/// </summary>
	public void SetPatientsToHear(List<Corridor.ObstaclePatientType> typesToSet)
	{
		if (typesToSet.Count != _hearedPatientsImages.Count)
		{
			Debug.LogError("Count of types ot hear is not equals to images count.");
		}

		for (int i = 0; i < _hearedPatientsImages.Count; i++)
		{
			HearedPatientImage image = _hearedPatientsImages[i];
			Corridor.ObstaclePatientType patientType = typesToSet[i];
			Sprite sprite = GetSpriteByType(patientType);
			image.Initialize(patientType, sprite, _hearedPatientSprite);
			// Each call adds another subscription to every image.
			image.OnPatientHeared += CheckHearedPatients;
		}
	}

	public bool IsAnyPatientOfType(Corridor.ObstaclePatientType typeToCheck)
	{
		return _hearedPatientsImages.Any(patient => patient.PatientType == typeToCheck);
	}

	/// <summary>
	/// Returns the first sprite entry matching the type, or logs and returns null if none exists.
	/// </summary>
	public Sprite GetSpriteByType(Corridor.ObstaclePatientType typeOfSprite)
	{
		if (_availablePatientsSprites.Any(sprite => sprite.PatientType == typeOfSprite))
		{
			return _availablePatientsSprites.First(sprite => sprite.PatientType == typeOfSprite).PatientSprite;
		}
		Debug.LogError("There is no patient sprite with type " + typeOfSprite);
		return null;
	}

	/// <summary>
	/// Null means the type is not a target, and StartHearing relies on that.
	/// </summary>
	public HearedPatientImage GetPatientImageByType(Corridor.ObstaclePatientType typeOfPatient)
	{
		return _hearedPatientsImages.FirstOrDefault(patientImage => patientImage.PatientType == typeOfPatient);
	}

	private void CheckHearedPatients()
	{
		// Runs after each slot is heard and fires only when all slots are heard.
		if (_hearedPatientsImages.TrueForAll(patient => patient.IsHeared))
		{
			OnAllPatientsHeared?.Invoke();
		}
	}
}

/// <summary>
/// Inspector pairing of a patient type with its panel sprite, read by GetSpriteByType.
/// </summary>
[Serializable]
public class CorridorPatientSprite
{
	[SerializeField] private Corridor.ObstaclePatientType _patientType;
	[SerializeField] private Sprite _patientSprite;

	public Corridor.ObstaclePatientType PatientType => _patientType;
	public Sprite PatientSprite => _patientSprite;
}
