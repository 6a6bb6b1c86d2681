// Scenes 3 "scene" and 4 "scene 1", a run.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Run(bool attack)
		{
		}
	}
}
