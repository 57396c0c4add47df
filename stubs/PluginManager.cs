// A plain stand-in for the ad plugin: it shows no ad, and writes the line "ad: ID" for each ad asked for.
using System;

public static class PluginManager {
	public static void InitializeLeadBoldAdForUnity (string id) {
		Console.WriteLine("ad: " + id);
	}
}
