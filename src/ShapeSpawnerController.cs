using System.Collections.Generic;
using UnityEngine;

public class ShapeSpawnerController : MonoBehaviour
{
    public List<GameObject> Shapes;

    GameObject shape;

    /// <summary>
    /// Replaces the last shape with a random one of Shapes and returns its children, the slots.
    /// </summary>
    public List<GameObject> NewShape()
    {
        if (shape)
            Destroy(shape);

        shape = Instantiate(Shapes[Random.Range(0, Shapes.Count)], transform.position, Quaternion.identity);

        List<GameObject> slots = new List<GameObject>();
        foreach (Transform child in shape.transform)
            slots.Add(child.gameObject);
        return slots;
    }
}
