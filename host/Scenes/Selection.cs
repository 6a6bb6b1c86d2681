// Scene 2 "SelectionScene 2", the garage.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Selection()
		{
		}
	}
}
