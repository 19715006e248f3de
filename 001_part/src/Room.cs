/*
 * Enums naming room layouts and the horizontal and vertical side a door sits on; each has None as
 * its first, default value.
 */
using UnityEngine;

public enum RoomType { None, Entrance, Hall, One, Two, Three, Child, Start, One_Left, One_Middle, One_Right, Hall_Horizontal, Hall_Vertical, Hall_Vertical_Left, Hall_Vertical_Right, Hall_Horizontal_Up, Hall_Horizontal_Down, Hall_Cross, Hall_Up, Hall_Down, Hall_Up_Left, Hall_Up_Right, Hall_Down_Left, Hall_Down_Right, Final };
public enum DoorXType {None, Left, Right};
public enum DoorYType {None, Top, Bottom};
