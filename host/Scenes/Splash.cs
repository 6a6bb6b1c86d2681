// Scene 0 "splash": the splash image, then the loading bar with its car.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public static void Splash()
		{
			var canvas = Obj("Canvas");
			Add<splash>(Obj("splash", canvas.transform));
			var manager = Add<splashManager>(Obj("splashManager", canvas.transform));
			manager.loadingBarFG = Img("loadingBarFG", canvas.transform);
			manager.carImage = Img("carImage", canvas.transform);
		}
	}
}
