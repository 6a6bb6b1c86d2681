// Stand-in for the weapon kit: WeaponLauncher fires projectiles, AILook is the kit's aiming script
// whose static flag the chasers set. A shot is a bare object with a Rigidbody (no collider, no art:
// nothing in the game reacts to a hit) flying from the launcher along its forward direction, and
// removed after a short flight. The first shot of each burst prints a line, as a person would hear it.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	const float projectileSpeed = 150f;
	const float projectileLife = 2f;
	const float burstGap = 0.5f;

	float lastShot = float.NegativeInfinity;

	public void Shoot () {
		if (Time.time - lastShot > burstGap)
			Debug.Log ("[weapon] " + (transform.parent != null ? transform.parent.name + "/" : "") + name + " fires");
		lastShot = Time.time;
		GameObject shot = new GameObject ("projectile");
		shot.transform.position = transform.position;
		shot.AddComponent<Rigidbody> ().velocity = transform.forward * projectileSpeed;
		Destroy (shot, projectileLife);
	}
}

public class AILook {

	/// <summary>Set by the police and the helicopter while they keep pace with the player; the
	/// kit's turrets would then aim at the player. Nothing here reads it.</summary>
	public static bool followPlayer;
}
