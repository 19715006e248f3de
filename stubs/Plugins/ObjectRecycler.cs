// Replacement for the ObjectRecycler plug-in: a pool of copies of one prefab, inactive while free.
using System.Collections.Generic;
using UnityEngine;

public class ObjectRecycler
{
	class Slot
	{
		public GameObject obj;
		public bool used;
	}

	readonly GameObject prefab;
	readonly List<Slot> slots = new List<Slot>();

	// Makes theCount inactive copies of the prefab
	public ObjectRecycler(GameObject thePrefab, int theCount)
	{
		prefab = thePrefab;
		if (thePrefab == null)
		{
			Debug.LogError("ObjectRecycler: no prefab to copy");
		}
		for (int i = 0; i < theCount; i++)
		{
			MakeCopy();
		}
	}

	Slot MakeCopy()
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject copy = Object.Instantiate(prefab) as GameObject;
		copy.active = false;
		Slot slot = new Slot { obj = copy };
		slots.Add(slot);
		return slot;
	}

	// Activates and hands out a free copy, making a new one when all are in use
	public GameObject nextFree
	{
		get
		{
			Slot free = null;
			for (int i = 0; i < slots.Count && free == null; i++)
			{
				// Copies destroyed elsewhere leave the pool
				if (slots[i].obj == null)
				{
					slots.RemoveAt(i--);
				}
				else if (!slots[i].used)
				{
					free = slots[i];
				}
			}
			if (free == null)
			{
				free = MakeCopy();
			}
			if (free == null)
			{
				return null;
			}
			free.used = true;
			free.obj.active = true;
			return free.obj;
		}
	}

	// Deactivates one of the pool's copies and takes it back
	public void freeObject(GameObject theObject)
	{
		foreach (Slot slot in slots)
		{
			if (ReferenceEquals(slot.obj, theObject))
			{
				slot.used = false;
				if (theObject != null)
				{
					theObject.active = false;
				}
				return;
			}
		}
	}
}
