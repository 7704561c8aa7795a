// Replacement for the Prime31 plug-ins' Utils: logObject prints a line.
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			Engine.Emit("Prime31: " + obj);
		}
	}
}
