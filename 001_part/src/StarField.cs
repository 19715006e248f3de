/*
 * Scatters numberOfStars random points in the box between the Star Min and Star Max objects and
 * draws them once, as a 3D point set, on the first Update.
 */
using UnityEngine;

public class StarField : MonoBehaviour
{
	public Transform minPoint;
	public Transform maxPoint;
	
	public Material starMaterial;
	
	public int numberOfStars = 100;
	public float starSize = 2.0f;
	
	Vector3[] points;
	VectorPoints stars;
	
	bool firstFrame = true;
	
	
	void Start()
	{
		// Replaces any minPoint and maxPoint set in the inspector.
		minPoint = GameObject.Find("Star Min").GetComponent<Transform>();
		maxPoint = GameObject.Find("Star Max").GetComponent<Transform>();
	}
	
	void Update()
	{
		// Run once
		if (firstFrame)
		{
			FirstFrame();
			firstFrame = false;
		}
	}
	
	void FirstFrame()
	{
		// The array is sized from numberOfStars at this moment, so zero gives an empty array.
		points = new Vector3[numberOfStars];
		
		for (int i = 0; i < numberOfStars; i++)
		{
			Vector3 p = Vector3.zero;
			
			p.x = Random.Range(minPoint.position.x, maxPoint.position.x);
			p.y = Random.Range(minPoint.position.y, maxPoint.position.y);
			p.z = Random.Range(minPoint.position.z, maxPoint.position.z);
			
			points[i] = p;
		}
		
		stars = new VectorPoints("Points", points, starMaterial, starSize);
		Vector.DrawPoints3D(stars);
	}
}
