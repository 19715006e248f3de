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

	public VectorLine(string name, Vector3[] points, Material material, float width)
	{
		this.name = name;
		points3 = points;
		this.material = material;
		lineWidth = width;
		vectorObject = new GameObject("Vector " + name);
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
	public void Resize(Vector3[] points)
	{
		points3 = points;
	}
}

public class VectorPoints : VectorLine
{
	public VectorPoints(string name, Vector3[] points, Material material, float width)
		: base(name, points, material, width)
	{
	}
}

public static class Vector
{
	// Three 4-byte little-endian floats to a point
	public static Vector3[] BytesToVector3Array(byte[] bytes)
	{
		if (bytes == null)
		{
			return new Vector3[0];
		}
		if (bytes.Length % 12 != 0)
		{
			Debug.LogError("Vector.BytesToVector3Array: length " + bytes.Length + " is not a multiple of 12");
		}
		Vector3[] points = new Vector3[bytes.Length / 12];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new Vector3(Float(bytes, i * 12), Float(bytes, i * 12 + 4), Float(bytes, i * 12 + 8));
		}
		return points;
	}

	static float Float(byte[] bytes, int at)
	{
		return BinaryPrimitives.ReadSingleLittleEndian(new System.ReadOnlySpan<byte>(bytes, at, 4));
	}

	public static void DrawLine3D(VectorLine line)
	{
		DrawLine3D(line, null);
	}

	// Places the line's object where the transform is
	public static void DrawLine3D(VectorLine line, Transform place)
	{
		if (line == null || line.vectorObject == null || place == null)
		{
			return;
		}
		Transform t = line.vectorObject.transform;
		t.position = place.position;
		t.rotation = place.rotation;
		t.localScale = place.lossyScale;
	}

	public static void DrawPoints3D(VectorPoints points)
	{
		DrawLine3D(points, null);
	}

	public static void DrawPoints3D(VectorPoints points, Transform place)
	{
		DrawLine3D(points, place);
	}

	// Removes the line's object and clears the reference
	public static void DestroyLine(ref VectorLine line)
	{
		if (line == null)
		{
			return;
		}
		if (line.vectorObject != null)
		{
			Object.Destroy(line.vectorObject);
		}
		line.vectorObject = null;
		line = null;
	}

	// Keeps the colours; a gradient needs no drawing here
	public static void SetColorsSmooth(VectorLine line, Color[] colors)
	{
		if (line != null)
		{
			line.colors = colors == null ? null : (Color[])colors.Clone();
		}
	}
}
