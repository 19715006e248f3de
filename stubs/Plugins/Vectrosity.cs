// Replacement for the Vectrosity plug-in: lines and point sets kept as data on an object named
// "Vector <name>", placed by the transform they are drawn with. Nothing is rendered.
using System.Buffers.Binary;
using UnityEngine;

public class VectorLine
{
	public string name;
	public Vector3[] points3;
	public Material material;
	public float lineWidth;
	// Colours given by Vector.SetColorsSmooth
	public Color[] colors;
	// The object the line lives on
	public GameObject vectorObject;

	public VectorLine(string theName, Vector3[] thePoints, Material theMaterial, float theWidth)
	{
		name = theName;
		points3 = thePoints;
		material = theMaterial;
		lineWidth = theWidth;
		vectorObject = new GameObject("Vector " + theName);
	}

	// Shows or hides the line's object
	public bool active
	{
		get { return vectorObject != null && vectorObject.active; }
		set
		{
			if (vectorObject != null)
			{
				vectorObject.active = value;
			}
		}
	}

	// Takes a new set of points, of any length
	public void Resize(Vector3[] thePoints)
	{
		points3 = thePoints;
	}
}

public class VectorPoints : VectorLine
{
	public VectorPoints(string theName, Vector3[] thePoints, Material theMaterial, float theWidth)
		: base(theName, thePoints, theMaterial, theWidth)
	{
	}
}

public static class Vector
{
	// Three 4-byte little-endian floats to a point
	public static Vector3[] BytesToVector3Array(byte[] theBytes)
	{
		if (theBytes == null)
		{
			return new Vector3[0];
		}
		if (theBytes.Length % 12 != 0)
		{
			Debug.LogError("Vector.BytesToVector3Array: length " + theBytes.Length + " is not a multiple of 12");
		}
		Vector3[] points = new Vector3[theBytes.Length / 12];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new Vector3(Float(theBytes, i * 12), Float(theBytes, i * 12 + 4), Float(theBytes, i * 12 + 8));
		}
		return points;
	}

	static float Float(byte[] theBytes, int theOffset)
	{
		return BinaryPrimitives.ReadSingleLittleEndian(new System.ReadOnlySpan<byte>(theBytes, theOffset, 4));
	}

	public static void DrawLine3D(VectorLine theLine)
	{
		DrawLine3D(theLine, null);
	}

	// Places the line's object where the transform is
	public static void DrawLine3D(VectorLine theLine, Transform thePlace)
	{
		if (theLine == null || theLine.vectorObject == null || thePlace == null)
		{
			return;
		}
		Transform t = theLine.vectorObject.transform;
		t.position = thePlace.position;
		t.rotation = thePlace.rotation;
		t.localScale = thePlace.lossyScale;
	}

	public static void DrawPoints3D(VectorPoints thePoints)
	{
		DrawLine3D(thePoints, null);
	}

	public static void DrawPoints3D(VectorPoints thePoints, Transform thePlace)
	{
		DrawLine3D(thePoints, thePlace);
	}

	// Removes the line's object and clears the reference
	public static void DestroyLine(ref VectorLine theLine)
	{
		if (theLine == null)
		{
			return;
		}
		if (theLine.vectorObject != null)
		{
			Object.Destroy(theLine.vectorObject);
		}
		theLine.vectorObject = null;
		theLine = null;
	}

	// Keeps the colours; a gradient needs no drawing here
	public static void SetColorsSmooth(VectorLine theLine, Color[] theColors)
	{
		if (theLine != null)
		{
			theLine.colors = theColors == null ? null : (Color[])theColors.Clone();
		}
	}
}
