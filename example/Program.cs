/*
 * Builds the scene, runs six seconds, picks the first item, runs two more, then prints the
 * resulting state.
 */
using System;
using UnityEngine;

Scene scene = new Scene();
Engine.Run(6);
scene.Items()[0].PeekMineral();
Engine.Run(2);
foreach (Item item in scene.Items())
    Console.WriteLine($"Item risen to {item.transform.position}");
Console.WriteLine($"Shape slots: {scene.Platform.Slots.Count}; decal gone: {!scene.Decal}");
Console.WriteLine($"unityTime: {Shader.GetGlobalFloat("unityTime")}");
