/*
 * Runs an item through the states Mineral, Cube and Tinted. Start makes it a kinematic trigger
 * that shows the mineral model. The first PeekMineral call makes the collider solid and asks the
 * generator for the next spawn. Press and Tint only accept the request when the state allows it.
 * The change is applied two seconds later, and the bool result tells the caller whether it was
 * accepted.
 */
using UnityEngine;

public enum ItemState
{
    Mineral,
    Cube,
    Tinted
}

public class Item : MonoBehaviour
{
    bool CallGeneratorOnce;
    public GeneratorController Generator;

    public GameObject mineral;
    public GameObject cube;

    ItemState state;

    /// <summary>
    /// Stays -1 until PerformTint stores the chosen color index.
    /// </summary>
    public int color = -1;

    int tempColorIndex;
    Color tempColor;

    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<BoxCollider>().isTrigger = true;
        mineral.SetActive(true);
        cube.SetActive(false);
    }

    public void PeekMineral()
    {
        if (CallGeneratorOnce)
            return;

        CallGeneratorOnce = true;
        GetComponent<BoxCollider>().isTrigger = false;

        Generator.Peek();
    }

    public bool Press()
    {
        if (state != ItemState.Mineral)
            return false;

        Invoke("PerformPress", 2f);
        return true;
    }

    void PerformPress()
    {
        state = ItemState.Cube;
        mineral.SetActive(false);
        cube.SetActive(true);
    }
    
    public bool Tint(Color color, int colorIndex)
    {
        // Refuses raw minerals and refuses a color the cube already has.
        if(state == ItemState.Mineral || cube.GetComponent<MeshRenderer>().material.color == color)
            return false;

        // Keeps the pending values for PerformTint, which Invoke calls without arguments.
        tempColorIndex = colorIndex;
        tempColor = color;
        Invoke("PerformTint", 2f);
        return true;
    }

    void PerformTint()
    {
        state = ItemState.Tinted;
        cube.GetComponent<MeshRenderer>().material.color = tempColor;
        this.color = tempColorIndex;
    }
}
