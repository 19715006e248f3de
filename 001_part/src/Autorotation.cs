/*
 * Empty MonoBehaviour: its Start and Update have no bodies, so attaching it changes nothing.
 */
using UnityEngine;

public class Autorotation : MonoBehaviour
{
	private void Start ()
    {
	
	}

    private void Update ()
    {
	
	}
}
