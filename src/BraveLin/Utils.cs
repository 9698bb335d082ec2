/*
 * Static helpers for random picks using UnityEngine.Random.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace  BraveLin
{
	[Serializable]
	public class Utils : MonoBehaviour
	{

		public static T GetRandomFromCollection<T>(List<T> collection)
		{
			if (collection == null)
			{
				throw new Exception("collection is null");
			}
			// The int Range excludes its upper bound, so indices run from 0 to Count-1. An empty
			// list gives Range(0,0), which returns 0, and the indexer then throws.
			int randomness = UnityEngine.Random.Range(0, collection.Count);

			return collection[randomness];
		}
		
		public static T GetRandomFromCollection<T>(T[] collection)
		{
			if (collection == null)
			{
				throw new Exception("collection is null");
			}
			int randomness = UnityEngine.Random.Range(0, collection.Length);

			return collection[randomness];
		}

		public static float PickRandom(float min, float max)
		{
			// The float overload can return max as well as min, unlike the int overload.
			return Random.Range(min, max);
		}

		public static int PickRandom(int min, int max)
		{
			return Random.Range(min, max);
		}

		private static T RandomEnumValue<T>()
		{
			var v = System.Enum.GetValues(typeof(T));
			return (T) v.GetValue(PickRandom(0,v.Length));
		}
	}
}
