// Scene 5 "AdScene": the end screen, game over or level complete, with its buttons.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the end screen: a canvas with a GameOverScript whose game-over and level-complete
		/// panels each hold a label and buttons.
		/// </summary>
		public static void AdScene()
		{
			var canvas = Obj("Canvas");
			var end = Add<GameOverScript>(Obj("GameOver", canvas.transform));
			end.gameOverPanel = Img("gameOverPanel", canvas.transform).gameObject;
			Label("gameOverText", end.gameOverPanel.transform, "game over");
			end.levelCompletePanel = Img("levelCompletePanel", canvas.transform).gameObject;
			Label("levelCompleteText", end.levelCompletePanel.transform, "level complete");
			// Game over gets Replay and Home, and level complete also gets Next; each button
			// passes its own name to OnActionUp.
			foreach (var panel in new[] { end.gameOverPanel, end.levelCompletePanel })
				foreach (var name in panel == end.gameOverPanel ? new[] { "Replay", "Home" } : new[] { "Replay", "Home", "Next" })
					Button(name, panel.transform, () => end.OnActionUp(name));
		}
	}
}
