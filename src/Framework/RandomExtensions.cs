/*
 * Shuffles an array in place, Fisher–Yates style.
 */
using System;

namespace Framework {
	internal static class RandomExtensions {
		public static void Shuffle<T>(this Random rng, T[] array)
		{
			int n = array.Length;
			while (n > 1) 
			{
				// Draws k from 0..n-1, then shrinks n to the slot being filled.
				int k = rng.Next(n--);
				T temp = array[n];
				array[n] = array[k];
				array[k] = temp;
			}
		}
	}
}
