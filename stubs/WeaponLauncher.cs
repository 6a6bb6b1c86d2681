// Stand-in for the weapon kit: WeaponLauncher fires projectiles, AILook is the kit's aiming script
// whose static flag the chasers set. A shot is a bare object with a Rigidbody (no collider, no art:
// nothing in the game reacts to a hit) flying from the launcher along its forward direction, and
// removed after a short flight.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	const float projectileSpeed = 150f;
	const float projectileLife = 2f;

	public void Shoot () {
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
