using DrareRa.DataStructures.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

using DrareRa.DataStructures.DisplaySettings;
using System.Windows.Controls;

namespace DrareRa.ScreenController.Text
{
	/// <summary>
	/// SingleUse generators are evicted once they finish; MemoryRequired ones are evicted only by
	/// the size cap.
	/// </summary>
	public enum CachePersistance { SingleUse, MemoryRequired }

	public class OutlineTextManager
	{
		public const int CACHE_SIZE = 50;

		/// <summary>
		/// Insertion order acts as recency. Index 0 is the most recently used generator.
		/// </summary>
		private static OrderedDictionary textGenerators = new();
		private static readonly object cacheLock = new();

		public static void GenerateText(TextLayerSettings settings, double maxWidth, double maxHeight, CachePersistance cachePersistance)
		{
			GenerateText(settings, maxWidth, maxHeight, cachePersistance, null);
		}
		public static void GenerateText(TextLayerSettings settings, double maxWidth, double maxHeight, CachePersistance cachePersistance, OutlineTextControl control)
		{
			if (maxWidth <= 0) return;
			// The rounded size is part of the key, so the same settings at another size produce a
			// separate bitmap.
			string hashKey = Math.Round(maxWidth) + "x" + Math.Round(maxHeight) + "+" + settings.GetHashCode(); //The key can't just be the hashcode of Settings, as having a texts hashcode for its values and the layer triggers the textchanged events increases

			//Remove the target control if present (and presumably no longer needed)
			//Can't do this in the lock due to possible deadlock in OutlineTextGenerator.RemoveControl
			if (control != null)
			{
				// A control shows only one generator's output, so it is detached from all of them
				// before being attached to the new one.
				List<OutlineTextGenerator> generators;
				lock (cacheLock) { generators = textGenerators.Values.Cast<OutlineTextGenerator>().ToList(); }
				foreach (OutlineTextGenerator g in generators)
				{
					g.RemoveControl(control);
				}
			}

			#region Locked code
			lock (cacheLock)
			{
			//Check if the request has already been cached
			if (textGenerators.Contains(hashKey))
			{
				var otg = ((OutlineTextGenerator)textGenerators[hashKey]);
				otg.CachePersistance = cachePersistance;

				//Add the specified control
				if (control != null)
				{
					otg.AddControl(control);
				}

				//Move the generator to the top
				textGenerators.Remove(hashKey);
				// Moving the entry to the front keeps it away from the size cap's trimming from
				// the back.
				textGenerators.Insert(0, hashKey, otg);

				return;
			}

			//Cleanup unused text generators if needed
			ClearUnused();

			//Create the requested text and add it to the cache
			textGenerators.Insert(0, hashKey, new OutlineTextGenerator(settings, maxWidth, maxHeight, cachePersistance));

			((OutlineTextGenerator)textGenerators[hashKey]).GenerateTextAsync(control);
			}
			#endregion
		}

		public static void ClearUnused()
		{
			lock (cacheLock)
			{
			for (int i = 0; i < textGenerators.Count; i++)
			{
				//Check if we should clean up
				if (((OutlineTextGenerator)textGenerators[i]).CachePersistance == CachePersistance.SingleUse && ((OutlineTextGenerator)textGenerators[i]).IsFinished || ((OutlineTextGenerator)textGenerators[i]).IsCancelled)
				{
					textGenerators.RemoveAt(i);
					i--;
				}
			}

			//Use only first x generators in "memory not required mode"
			while (textGenerators.Count > OutlineTextManager.CACHE_SIZE)
			{
				// Removes the oldest entries beyond CACHE_SIZE, whether or not they are still in
				// use.
				textGenerators.RemoveAt(CACHE_SIZE);
			}
			}
		}

		public static double GetTextOversize(TextLayerSettings settings, double maxWidth, double maxHeight)
		{
			if (maxWidth <= 0) return 1;
			string hashKey = Math.Round(maxWidth) + "x" + Math.Round(maxHeight) + "+" + settings.GetHashCode(); //Same for this method, but for a slightly different reason.

			// A missing entry is generated synchronously only up to creation. The ratio reflects
			// whatever measurement has completed, or 1 before any.
			OutlineTextGenerator otg;
			lock (cacheLock)
			{
			if (!textGenerators.Contains(hashKey))
				GenerateText(settings, maxWidth, maxHeight, CachePersistance.SingleUse);

			otg = (OutlineTextGenerator)textGenerators[hashKey];
			}
			return otg.AutoSizeRatio();
		}
	}
}
