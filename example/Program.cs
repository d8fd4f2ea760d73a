using System;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the engine's part for the menu scene, then prints each text on screen as "name: text".
Scene.Build();
PlayerLoop.Run(3);
foreach(Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text))) Console.WriteLine(text.name + ": " + text.text);
