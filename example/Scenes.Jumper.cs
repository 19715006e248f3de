/*
 * Registers the Jumper scene and builds it: a Platform, Platform 2 and Platform 3 mark side by
 * side, a wide Bounds mark, and a wall zone at x 20 on the environment layer. A kinematic player
 * carries a child Gun whose bullet prefab is a small kinematic trigger.
 */
using UnityEngine;

public static partial class Scenes
{
	static void RegisterJumper()
	{
		Engine.RegisterScene("Jumper", Jumper);
	}

	/// <summary>Three platforms side by side, one of each tag, under a player that bounces and shoots at a wall.</summary>
	static void Jumper()
	{
		Persistent();
		MainCamera();
		Inputs("Jump", "Horizontal", "Vertical");
		Add<Camera>(Make("UI Camera", 0, 100, -10)).depth = 1;
		Mark("Platform", 0, -1, 4, 1, "Platform");
		Mark("Platform 2", 6, -1, 4, 1, "Platform 2");
		Mark("Platform 3", 12, -1, 4, 1, "Platform 3");
		Mark("Bounds", 6, 10, 60, 60, "Bounds");
		Zone("Wall", 20, 10, 1, 40).layer = k.LAYER_ENVIRONMENT;

		GameObject bullet = Make("Bullet");
		Box(bullet, 0.25f, 0.25f, true);
		Add<Rigidbody>(bullet).isKinematic = true;
		Shape(bullet);
		Add<Bullet>(bullet);

		GameObject player = Make("Player");
		player.tag = "Player";
		player.layer = k.LAYER_PLAYER;
		Box(player, 1, 1, false);
		Add<Rigidbody>(player).isKinematic = true;
		Gun gun = Add<Gun>(Make("Gun", 0, 0, 0, player));
		gun.bulletPrefab = Prefab(bullet);
		// The weapon is the Gun's child GameObject, not the player itself.
		Add<Player>(player).weapon = gun.gameObject;
	}
}
