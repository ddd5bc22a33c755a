/*
 * Holds the Slot components of the current shape from ShapeSpawner. When every slot is filled,
 * CheckShapeComplete increments NumberCompleted. One second later it asks the spawner for a new
 * shape and replaces Slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    public ShapeSpawnerController ShapeSpawner;

    public int NumberCompleted;
    public List<Slot> Slots = new List<Slot>();

    public GameObject Fin;

    // Use this for initialization
    void Start ()
    {
        UpdateSlots();
    }

    void UpdateSlots()
    {
        Slots = ShapeSpawner.NewShape().Select(x => x.GetComponent<Slot>()).ToList();
    }
	
	public void CheckShapeComplete()
    {
        if (isCompleted())
        {
            NumberCompleted++;
            Invoke("UpdateSlots", 1f);
        }
    }

    bool isCompleted()
    {
        // An empty Slots list never returns false here, so it counts as complete.
        foreach (var slot in Slots)
        {
            if (slot.IsEmpty)
                return false;
        }

        return true;
    }
}
