using System;
using System.Collections.Generic;
using UnityEngine;

namespace Extensions
{
    #region RandomList

    #region RangeI
    /// <summary>
    /// A no repeating random int generator.
    /// Always called "New()", use RangeI item = new RangeI(2, 7).
    /// Two values, first inclusive and second exclusive: [2,3,4,5,6,7).
    /// Public Functions: Use "RangeI.GetRandom()" to get a Unique Random Range.
    /// </summary>
    public struct RangeI
    {
        List<int> _elemAll;
        List<int> _elemLeft;
        int _min;
        int _max;
        int _lastRandomGot;

        public RangeI(int min, int max)
        {
            _elemAll = new List<int>();
            _elemLeft = new List<int>();

            _min = min;
            _max = max;

            // Example: (2, 7) gives 5 values, 2 to 6.
            int rndNumbers = max - min;
            if (rndNumbers <= 0)
            {
                throw new Exception("Max random is less or equals min.");
            }

            for (int i = 0; i < rndNumbers; i++)
            {
                _elemAll.Add(min + i);
            }

            // Setting the last value to min makes the first draw avoid min unless the range has
            // one value.
            _lastRandomGot = _elemAll[0];
        }


        public int GetRandom()
        {
            if (_elemLeft.Count == 0)
            {
                _elemLeft.AddRange(_elemAll);
                _elemLeft.Shuffle();
            }

            int rndIndx = UnityEngine.Random.Range(0, _elemLeft.Count);

            // Avoids returning the same value twice in a row across a refill by taking the next
            // slot; with one value left it is returned anyway.
            if (_elemLeft[rndIndx] == _lastRandomGot)
            {
                rndIndx += 1;
                // The modulo wraps to index 0 when the match was the last slot.
                rndIndx = rndIndx % _elemLeft.Count;
            }

            _lastRandomGot = _elemLeft[rndIndx];
            _elemLeft.RemoveAt(rndIndx);

            return _lastRandomGot;
        }
    }
    #endregion

    #region GRandomList
    /// <summary>
    /// A no repeating random generator. 
    /// Always called "New()", use RandomList<GameObject|int|string> item = new RandomeList<GameObject|int|string>(/* put massive list here */).
    /// Public Functions: Use "RandomList.Get()" to get a Unique Random Element.
    /// </summary>
    public class RandomList<T>
    {
        List<T> _elemAll;
        List<T> _elemLeft;
        T _lastRandomGot;

        /// <summary>
        /// At least two elements are needed so the no-repeat step always has an alternative.
        /// </summary>
        public RandomList(List<T> elementsList)
        {
            _elemAll = new List<T>();
            if (elementsList.Count <= 1)
            {
                throw new Exception("Received list contains one or none elements.");
            }

            _elemAll.AddRange(elementsList);
            _elemLeft = new List<T>();
        }
        public RandomList(T[] elementsList)
        {
            _elemAll = new List<T>();
            if (elementsList.Length <= 1)
            {
                throw new Exception("Received list contains one or none elements.");
            }

            _elemAll.AddRange(elementsList);
            _elemLeft = new List<T>();
        }

        public T Get()
        {
            if (_elemLeft.Count == 0)
            {
                _elemLeft.AddRange(_elemAll);
                _elemLeft.Shuffle();
            }

            int rndIndx = UnityEngine.Random.Range(0, _elemLeft.Count);

            // Before the first Get, _lastRandomGot is default(T); Equals on a null element would
            // throw.
            if (_elemLeft[rndIndx].Equals(_lastRandomGot))
            {
                rndIndx += 1;
                rndIndx = rndIndx % _elemLeft.Count;
            }

            _lastRandomGot = _elemLeft[rndIndx];
            _elemLeft.RemoveAt(rndIndx);
            return _lastRandomGot;
        }

        public void Add(T element)
        {
            _elemAll.Add(element);
            // The new element is also added to the current round, so it can come up before the
            // next refill.
            _elemLeft.Add(element);
        }

        public void Remove(T element)
        {
            // Keeps at least two elements; at two or fewer, nothing is removed and an error is
            // logged.
            if (_elemAll.Count <= 2)
            {
                Logger.Error("Can't remove an element because list will contain one item or none.");
                return;
            }

            _elemAll.Remove(element);
            _elemLeft.Remove(element);
        }

        /// <summary>
        /// Get a total count of objects in List.
        /// </summary>
        public int Count()
        {
            return _elemAll.Count;
        }
    }
    #endregion

    #region CyclicList
    /// <summary>
    /// A cyclic list refills its queue from all elements every time it is empty.
    /// Always called "New()", use CyclicList<GameObject|int|float|string> cyList = new CyclicList<GameObject|int|float|string>(/*massive list of items*/).
    /// Public Functions: Use "CyclicList.Get()" to get a Cyclic Element.
    /// </summary>
    public class CyclicList<T>
    {
        List<T> _elemAll;
        List<T> _elemLeft;

        public CyclicList(List<T> elementsList)
        {
            _elemAll = new List<T>();
            if (elementsList.Count <= 1)
            {
                throw new Exception("Received list contains one or none elements.");
            }

            _elemAll.AddRange(elementsList);
            _elemLeft = new List<T>();
        }

        public T Get()
        {
            if (_elemLeft.Count == 0)
            {
                _elemLeft.AddRange(_elemAll);
            }
            // Hands out elements from the end, so each round runs in reverse list order.
            int lastIndx = _elemLeft.Count - 1;
            T rItem = _elemLeft[lastIndx];
            _elemLeft.RemoveAt(lastIndx);
            return rItem;
        }

        public void Add(T element)
        {
            _elemAll.Add(element);
            _elemLeft.Add(element);
        }

        public void Remove(T element)
        {
            if(_elemAll.Count <= 2)
            {
                Logger.Error("Can't remove an element because list will contain one item or none.");
                return;
            }

            _elemAll.Remove(element);
            _elemLeft.Remove(element);
        }

        /// <summary>
        /// Get a total count of objects in List.
        /// </summary>
        public int Count()
        {
            return _elemAll.Count;
        }
    }
    #endregion

}
#endregion
