/*
 * Marks the slot filled once a collider carrying an Item enters.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    public bool IsEmpty = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Item>() != null)
            IsEmpty = false;
    }
}
