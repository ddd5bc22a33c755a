/*
 * Each test builds its own Scene, advances it with Engine.Run and checks what the scripts changed.
 * Engine, Time and Shader are static and never reset, so earlier scenes keep running alongside and
 * Time.time keeps growing; deadlines are bracketed a tenth of a second either side.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine is static.
public class SceneTests
{
    readonly Scene scene = new Scene();

    [Fact]
    public void GeneratorRaisesItemsAndEachPickAsksOnce()
    {
        // Run rounds to whole frames: 4.9 s is 294 frames and 0.2 s another 12, straddling the
        // five-second mark.
        Engine.Run(4.9f);
        Assert.Empty(scene.Items());
        Engine.Run(0.2f);
        Item item = Assert.Single(scene.Items());
        Assert.True(item.transform.position.y < 0);
        Engine.Run(1);
        // Single fails unless exactly one generator's particles are playing.
        GameObject generator = scene.Generator.Generators.Single(g => g.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(generator.transform.position + new Vector3(0, 3, 0), item.transform.position);
        item.PeekMineral();
        item.PeekMineral();
        Assert.False(item.GetComponent<BoxCollider>().isTrigger);
        Engine.Run(3);
        Assert.Equal(2, scene.Items().Count);
    }

    [Fact]
    public void PressMakesACubeAndTintColoursOnlyIt()
    {
        Engine.Run(5.1f);
        scene.Items()[0].PeekMineral();
        Engine.Run(1.1f);
        Item item = scene.Items()[0], other = scene.Items()[1];
        Color red = scene.Machine.color;
        int index = scene.Machine.colorIndex;
        Assert.False(item.Tint(red, index));
        Assert.True(item.Press());
        Engine.Run(2.1f);
        Assert.False(item.mineral.activeSelf || !item.cube.activeSelf || item.Press());
        Assert.True(item.Tint(red, index));
        Engine.Run(2.1f);
        Assert.Equal((red, index), (item.cube.GetComponent<MeshRenderer>().material.color, item.color));
        Assert.False(item.Tint(red, 3));
        // The stub renderer copies its material on first read, so tinting one cube leaves the
        // other's colour alone.
        Assert.NotEqual(red, other.cube.GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void ColorMachineIgnoresRepeatsUntilOff()
    {
        ParticleSystem particles = scene.Machine.ParticleSystem;
        scene.Machine.Execute();
        // Stopped by hand so isPlaying shows whether a later Execute plays again: ignored at 1.9
        // s, not at 2.1 s.
        particles.Stop();
        Engine.Run(1.9f);
        scene.Machine.Execute();
        Assert.False(particles.isPlaying);
        Engine.Run(0.2f);
        scene.Machine.Execute();
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void PlatformCountsAFullShapeAndTakesANewOne()
    {
        // Six frames let Engine call Start on this scene's scripts before Slots is read.
        Engine.Run(0.1f);
        PlatformController platform = scene.Platform;
        var slots = platform.Slots;
        // Fire has a BoxCollider but no Item, so the slot stays empty; Pref has both.
        void Enter(int slot, Component other) => slots[slot].gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Enter(0, scene.Pref.transform);
        Enter(1, scene.Fire);
        platform.CheckShapeComplete();
        Assert.Equal(0, platform.NumberCompleted);
        Enter(1, scene.Pref.transform);
        platform.CheckShapeComplete();
        Assert.Equal(1, platform.NumberCompleted);
        Engine.Run(1.1f);
        // Destroyed slots read false through Object's bool operator.
        Assert.False(slots[0]);
        Assert.Equal(2, platform.Slots.Count(slot => slot && slot.IsEmpty));
    }

    [Fact]
    public void DecalIsDestroyedAfterItsLifeTime()
    {
        Engine.Run(4.9f);
        Assert.True(scene.Decal);
        Engine.Run(0.2f);
        Assert.False(scene.Decal);
    }

    [Fact]
    public void HoseParticlesPutOutOnlyFire()
    {
        ParticleSystem fire = scene.Fire.fireParticleSystem;
        Engine.Run(0.1f);
        // Pref carries no fire script, so only the fire's own object stops its particles.
        scene.Hose.SendMessage("OnParticleCollision", scene.Pref);
        Assert.True(fire.isPlaying);
        scene.Hose.SendMessage("OnParticleCollision", scene.Fire.gameObject);
        Assert.False(fire.isPlaying);
    }

    [Fact]
    public void ShaderTimeFollowsTime()
    {
        Engine.Run(0.5f);
        // Exact equality: the shader value must match Time.time after the last frame.
        Assert.Equal(Time.time, Shader.GetGlobalFloat("unityTime"));
    }
}
