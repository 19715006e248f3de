/*
 * A trigger that sends TurnOff to the curtain when a Player-tagged collider enters it and sends
 * TurnOn when that collider leaves.
 */
using UnityEngine;

public class CurtainController : MonoBehaviour
{
	public GameObject curtain;
	
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			curtain.SendMessage("TurnOff");
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			curtain.SendMessage("TurnOn");
		}
	}
}
