// Stand-in for the Chartboost ad SDK, not its code: no network and no ads. It keeps which
// locations have an interstitial cached and prints when one is shown.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location) { cached.Add(location); }

		/// <summary>Shows the cached interstitial once; without one nothing is shown.</summary>
		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine(cached.Remove(location) ? "ad: cached interstitial shown at " + location : "ad: none cached at " + location);
		}
	}
}
