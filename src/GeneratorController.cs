/*
 * Spawns the item prefab at a randomly chosen generator, plays that generator's particles, parents
 * the new object under Pieces, records it in ListItems and slides it upward. Play first runs five
 * seconds after Start, then again one second after each Peek call. Item.PeekMineral calls Peek at
 * most once per item, so picking up one item queues the next spawn. Generators and
 * GeneratorsParticleSystem share one random index, so they must be in matching order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorController : MonoBehaviour
{
    public GameObject Pref;
    public GameObject Pieces;
    public List<GameObject> Generators;
    public List<ParticleSystem> GeneratorsParticleSystem;

    /// <summary>
    /// The item starts 2 units below its generator and ends 3 above, a rise of 5 units.
    /// </summary>
    Vector3 OffsetBefore = new Vector3(0, -2, 0);
    Vector3 OffsetAfter = new Vector3(0, 3, 0);

    List<GameObject> ListItems = new List<GameObject>();

    float _animationDuration = 0.6F;

    public void Peek()
    {
        Invoke("Play", 1f);
    }

    // Use this for initialization
    void Start ()
    {
        Invoke("Play", 5f);
	}

    public void Play()
    {
        // The integer Range excludes its upper bound, so with 3 generators rand is 0, 1 or 2.
        int rand = Random.Range(0, Generators.Count);
        GeneratorsParticleSystem[rand].Play();

        GameObject objectItem = Instantiate(Pref, Generators[rand].transform.position, Quaternion.identity);
        Item item = objectItem.GetComponent<Item>();
        item.Generator = this;

        objectItem.transform.parent = Pieces.transform;
        ListItems.Add(objectItem);
        StartCoroutine(Move(objectItem.transform,
            objectItem.transform.position + OffsetBefore, objectItem.transform.position + OffsetAfter));
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    IEnumerator Move(Transform transform, Vector3 from, Vector3 to)
    {
        float currentTime = 0.0f;
        transform.position = from;
        // At 0.3 seconds of 0.6 the fraction is 0.5, which puts the item halfway, 2.5 units up.
        while (currentTime < _animationDuration)
        {
            float time = currentTime / _animationDuration;
            transform.position = Vector3.Lerp(from, to, time);
            currentTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The last frame's fraction is usually below 1, so this snaps the item exactly onto the
        // target.
        transform.position = to;
        StopCoroutine("Move");
    }
}
