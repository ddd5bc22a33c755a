/*
 * Builds in code the objects the scripts need: an item template with mineral and cube children, a
 * generator with two spawn points, a colour machine, a platform whose shape has two slots, a
 * burning fire with a hose, a decal and a shader-time object. Each new GameObject registers itself
 * with Engine, so every object here, kept in a field or not, takes part in Engine.Run frames.
 * Callers reach the scripts through the public fields and find spawned pieces with Items().
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// What the editor's scene would hold, built in code: an object per script, wired as the editor would.
public class Scene
{
    public GameObject Pref = new GameObject(), Pieces = new GameObject(), Hose = new GameObject(), Decal = new GameObject();
    public GeneratorController Generator = new GameObject().AddComponent<GeneratorController>();
    public ColorMachine Machine = new GameObject().AddComponent<ColorMachine>();
    public PlatformController Platform = new GameObject().AddComponent<PlatformController>();
    public ExtinguishableFire Fire = new GameObject().AddComponent<ExtinguishableFire>();

    public Scene()
    {
        Item item = Pref.AddComponent<Item>();
        Pref.AddComponent<Rigidbody>();
        Pref.AddComponent<BoxCollider>();
        // Separate children, so Instantiate copies them and repoints the copy's mineral and cube
        // at the copy's own children.
        item.mineral = Child(Pref);
        item.cube = Child(Pref);
        item.cube.AddComponent<MeshRenderer>();

        Generator.Pref = Pref;
        Generator.Pieces = Pieces;
        Generator.Generators = new List<GameObject> { new GameObject(), new GameObject() };
        Generator.Generators[1].transform.position = new Vector3(10, 0, 0);
        Generator.GeneratorsParticleSystem = Generator.Generators.Select(g => g.AddComponent<ParticleSystem>()).ToList();

        Machine.ParticleSystem = Machine.gameObject.AddComponent<ParticleSystem>();
        Machine.color = new Color(1, 0, 0);
        Machine.colorIndex = 2;

        GameObject shape = new GameObject();
        // Two Slot children, which NewShape returns as the slot list of each copy.
        Child(shape).AddComponent<Slot>();
        Child(shape).AddComponent<Slot>();
        Platform.ShapeSpawner = Platform.gameObject.AddComponent<ShapeSpawnerController>();
        Platform.ShapeSpawner.Shapes = new List<GameObject> { shape };

        Fire.gameObject.AddComponent<BoxCollider>();
        Fire.fireParticleSystem = Fire.gameObject.AddComponent<ParticleSystem>();
        Fire.fireParticleSystem.Play();
        Hose.AddComponent<ParticleSystem>();
        Hose.AddComponent<ParticleCollision>();

        Decal.AddComponent<DecalDestroyer>();
        new GameObject().AddComponent<TCP2_ShaderUpdateUnityTime>();
    }

    static GameObject Child(GameObject parent)
    {
        GameObject child = new GameObject();
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Only children of Pieces count; a child without an Item gives a null entry.
    /// </summary>
    public List<Item> Items() => Pieces.transform.Cast<Transform>().Select(t => t.GetComponent<Item>()).ToList();
}
