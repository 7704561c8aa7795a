// Replacement for the KGFDebug logging plug-in: prints a line.
using UnityEngine;

public class KGFDebug
{
	public static void LogDebug(string message)
	{
		Engine.Emit("KGFDebug: " + message);
	}

	public static void LogDebug(string message, string category)
	{
		Engine.Emit("KGFDebug: " + message + " [" + category + "]");
	}
}
