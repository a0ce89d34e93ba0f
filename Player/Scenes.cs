// The scene table: scenes are not written, so each scene name lists the root components that scene would hold
// (the managers whose static instance is set in Awake and that nothing else creates). Each part of the program
// joins the running program by adding its roots here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string First = "main";

        public static readonly Dictionary<string, string[]> Table = new Dictionary<string, string[]>
        {
            { "main", new string[] { } },
        };

        /// <summary>Builds a scene's roots: one GameObject per listed component type, named after it.</summary>
        public static void Build(string scene)
        {
            if (!Table.TryGetValue(scene, out string[] roots)) { Debug.LogError("Scene '" + scene + "' is not in the scene table"); return; }
            var code = System.Reflection.Assembly.Load("Assembly-CSharp");
            foreach (string typeName in roots)
            {
                Type type = code.GetType(typeName, true);
                new GameObject(type.Name).AddComponent(type);
            }
        }
    }
}
