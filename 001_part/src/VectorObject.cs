/*
 * Owns one line built from a TextAsset of points and redraws it against this object's transform.
 * Start creates the line under the instance ID, draws it once and offsets the frame counter at
 * random, so objects that share an updateFrequency redraw on different frames. Update then redraws
 * every updateFrequency frames, either anywhere or only near the camera. ChangeColor tints this
 * object's own material copy and rebuilds the line with it.
 */
using UnityEngine;

public class VectorObject : MonoBehaviour {

	public TextAsset lineData;
	public Material lineMaterial;

	public float lineWidth = 2.0f;
	public int updateFrequency = 30;
	public bool useInstantiatedMaterial;
	public bool updateAnywhere;

	Material materialInstance;

	int frames = 0;

	VectorLine line;
	GameObject lineObject;
	string id;
	string vectorName;
	bool needToRebuildLine;
	bool firstDisable = true;
	bool firstEnable = true;
	ScreenResolution screenResolution;

	void Start ()
	{
		screenResolution = GameObject.Find ("Screen Resolution").GetComponent<ScreenResolution>();		
		if (screenResolution.IsIphone ()) {	
			lineWidth = lineWidth * 0.5f;
		}

		// The instance ID names the line and is also used to build the name that lineObject is
		// looked up by.
		id = gameObject.GetInstanceID().ToString();

		Vector3[] newLinePoints = Vector.BytesToVector3Array (lineData.bytes);
		
		// Create the VectorLine.

		if (lineMaterial) {
			// A copy is made whenever a material is set, even if it is not used yet, so
			// ChangeColor can later tint it without changing other objects that share
			// lineMaterial.
			materialInstance = Instantiate(lineMaterial) as Material;
			if (useInstantiatedMaterial) {
				line = new VectorLine (id, newLinePoints, materialInstance, lineWidth);
			} else {
				line = new VectorLine (id, newLinePoints, lineMaterial, lineWidth);
			}
		} else {
			line = new VectorLine (id, newLinePoints, null, lineWidth);
		}

		Vector.DrawLine3D( line, transform );

		// Example: with updateFrequency 30 and a random start of 12, the first redraw comes after
		// 18 Updates, when the counter reaches 30.
		frames += Random.Range (0, updateFrequency);

		vectorName = "Vector " + id;
		lineObject = GameObject.Find (vectorName);
	}

	void Update ()
	{
		frames ++;
		
		if (frames % updateFrequency == 0) {
			if (updateAnywhere) {
				UpdateAnywhere ();
			} else {
				if ( Camera.main.IsOnScreenExpanded( transform.position, 0.5f ) ) {	// Only draw the line if the object is in the camera
					Vector.DrawLine3D( line, transform );
				}
			}
		}
	}

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}

	public void RebuildLine ()
	{
		if ( line != null ) {
			Vector.DestroyLine( ref line );
		}
			
		Vector3[] newLinePoints = Vector.BytesToVector3Array (lineData.bytes);		
		// Create the VectorLine.
		
		if (lineMaterial) {
			if (useInstantiatedMaterial) {
				line = new VectorLine (id, newLinePoints, materialInstance, lineWidth);
			} else {
				line = new VectorLine (id, newLinePoints, lineMaterial, lineWidth);
			}
		} else {
			line = new VectorLine (id, newLinePoints, null, lineWidth);
		}
	}

	public void ClearLine ()
	{
		// Only deactivates the line, unlike RebuildLine, which destroys it and makes a new one.
		line.active = false;
	}

	public void ChangeColor ( Color theColor )
	{
		if ( materialInstance != null ) {
			materialInstance.color = theColor;
			// The line takes this object's copy, which alone holds the new color.
			useInstantiatedMaterial = true;
			RebuildLine ();
			UpdateLine ();
		}
	}
	
	public Color GetColor ()
	{
		// There is no null check here, unlike ChangeColor, so this needs lineMaterial to have been
		// set at Start.
		return materialInstance.color;
	}
	
	public void UpdateLine ()
	{
		if ( Camera.main.IsOnScreenExpanded( transform.position, 0.5f ) ) {	// Only draw the line if the object is in the camera
			Vector.DrawLine3D( line, transform );
		}
	}
	
	public void UpdateAnywhere ()
	{
		Vector.DrawLine3D( line, transform );
	}
	 
	public Material GetMaterial ()
	{
		if (useInstantiatedMaterial) {
			return materialInstance;
		} else {
			return lineMaterial;
		}
	}

}
