using UnityEngine;

public static partial class Scenes
{
	/// <summary>The platforms, scenery, enemies, hazards and other inputs of a platformer level.</summary>
	static void LevelParts(GameObject player)
	{
	}
}
