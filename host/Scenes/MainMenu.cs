// Scene 1 "MainMenu 4".
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void MainMenu()
		{
		}
	}
}
