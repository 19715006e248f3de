/*
 * Holds static read-only constants: Unity layer indices, per-device x and y offsets, the world one
 * level count read by GameDirector, and tile type codes.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class k :  MonoBehaviour {
	/// <summary>
	/// These values index Unity's layers, where 8 and up are the user-defined slots; LAYER_BALLS
	/// shares 14 with LAYER_ENABLED.
	/// </summary>
	public static readonly int LAYER_ENVIRONMENT = 8;
	public static readonly int LAYER_ENEMIES     = 9;
	public static readonly int LAYER_PLAYER      = 10;
	
	public static readonly int LAYER_HAZARDS     = 11;
	public static readonly int LAYER_INSTADEATH  = 12;
	public static readonly int LAYER_UILAYER     = 13;
	
	public static readonly int LAYER_ENABLED     = 14;
	public static readonly int LAYER_DISABLED    = 15;
	
	public static readonly int LAYER_BALLS     = 14;
	
	public static readonly int LAYER_TOUCHABLE   = 16;
	
	public static readonly float xOffsetNormalIphone = 5;
	public static readonly float xOffsetNormalIpad = 5;
	
	public static readonly float yOffsetNormalIphone = 3.5f;
	public static readonly float yOffsetNormalIpad = 4;
	
	/// <summary>
	/// GameDirector.LevelComplete compares level numbers against this to send the last level on to
	/// the main menu.
	/// </summary>
	public static readonly int WORLD_ONE_LEVELS = 24;
	
	public static readonly int TILE_BLOCK = 1;
	public static readonly int TILE_LEFT_DOOR = 2;
	public static readonly int TILE_RIGHT_DOOR = 3;
	public static readonly int TILE_UP_DOOR = 4;
	public static readonly int TILE_DOWN_DOOR = 5;
}
