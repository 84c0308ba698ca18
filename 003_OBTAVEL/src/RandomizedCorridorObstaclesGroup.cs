/*
 * Keeps a list of items and hands out random picks through Extensions.RandomList. That random list
 * is built on the first pick from two or more items, and AddObstacle and RemoveObstacle keep it in
 * step afterwards. With zero or one item no random list is built, and the pick is that item or
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class RandomizedCorridorObstaclesGroup<T>
{
	public List<T> AllPatients { get; private set; }
	private Extensions.RandomList<T> _randomizedPatients;

	public RandomizedCorridorObstaclesGroup()
	{
		AllPatients = new List<T>();
	}

	public void AddObstacle(T patientToAdd)
	{
		AllPatients.Add(patientToAdd);
		if (_randomizedPatients != null)
		{
			_randomizedPatients.Add(patientToAdd);
		}
	}

	public void RemoveObstacle(T patientToRemove)
	{
		AllPatients.Remove(patientToRemove);
		if (_randomizedPatients != null)
		{
			_randomizedPatients.Remove(patientToRemove);
		}
	}

	public T GetRandomizedObstacle()
	{
		if (_randomizedPatients != null)
		{
			return _randomizedPatients.Get();
		}

		if (AllPatients.Count <= 1)
		{
			return AllPatients.FirstOrDefault();
		}

		_randomizedPatients = new Extensions.RandomList<T>(AllPatients);
		return _randomizedPatients.Get();
	}
}
