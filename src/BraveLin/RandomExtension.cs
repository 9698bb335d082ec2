using UnityEngine;

using System.Collections.Generic;


namespace BraveLin
{
	/// <summary>
	/// Extension for collection return random value.
	/// </summary>
	public static class RandomExtension
	{
		/// <summary>
		/// Throws when the list is null or empty.
		/// </summary>
		public static T PickRandom<T>(this List<T> collection)
		{
			return Utils.GetRandomFromCollection(collection);
		}
		
	}
}
