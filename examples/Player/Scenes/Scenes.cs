using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>The scene setups: what Unity's scene files would hold (objects, tags, components, references).
    /// Missing art is a blank placeholder.</summary>
    public static partial class Scenes
    {
        static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>
        {
            { "Launch", Launch },
            { "MainMenu", MainMenu },
            { "Level_Arcade", Level_Arcade },
            { "PaintShop", PaintShop },
            { "RoundEnd", RoundEnd },
        };

        /// <summary>Material assets that more than one scene uses: as in Unity, the same objects in every scene of the run,
        /// so a texture the main menu sets on them is still there in the pit.</summary>
        static readonly Material carAsset = Mat("carMaterial0"), crewAsset = Mat("crewMaterial");

        public static IEnumerable<string> Names { get { return setups.Keys; } }

        public static bool Has(string scene) { return setups.ContainsKey(scene); }

        /// <summary>Sets up a scene; false when this player has none of that name.</summary>
        public static bool Setup(string scene)
        {
            if (!setups.TryGetValue(scene, out Action setup)) return false;
            setup();
            return true;
        }

        /// <summary>The game's first scene: LaunchLevel loads MainMenu.</summary>
        static void Launch()
        {
            Obj("Launcher").AddComponent<LaunchLevel>();
        }

        // Building blocks for the scene setups.

        static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            if (tag != null) go.tag = tag;
            return go;
        }

        static T Obj<T>(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = null) where T : Component
        {
            return Obj(name, x, y, z, parent, tag).AddComponent<T>();
        }

        /// <summary>A GUIText at a viewport point (0..1, y up).</summary>
        static GUIText Text(string name, float vx, float vy, string text = "")
        {
            GUIText t = Obj<GUIText>(name, vx, vy);
            t.text = text;
            t.font = Font(name + "Font");
            return t;
        }

        /// <summary>A GUITexture at a viewport point with a pixel inset.</summary>
        static GUITexture Picture(string name, float vx, float vy, Rect inset, Texture texture = null)
        {
            GUITexture t = Obj<GUITexture>(name, vx, vy);
            t.pixelInset = inset;
            t.texture = texture ?? Art(name);
            return t;
        }

        /// <summary>Blank placeholder art.</summary>
        static Texture2D Art(string name, int width = 8, int height = 8)
        {
            return new Texture2D(width, height) { name = name };
        }

        static Texture2D[] Arts(string name, int count)
        {
            var a = new Texture2D[count];
            for (int i = 0; i < count; i++) a[i] = Art(name + i);
            return a;
        }

        static Font Font(string name) { return new Font { name = name }; }

        static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        static Material Mat(string name) { return new Material { name = name }; }

        static Material[] Mats(string name, int count)
        {
            var a = new Material[count];
            for (int i = 0; i < count; i++) a[i] = Mat(name + i);
            return a;
        }

        /// <summary>A skin with the given number of custom styles, each with a blank background named after it.</summary>
        static GUISkin Skin(string name, int customStyles)
        {
            var skin = new GUISkin { name = name, customStyles = new GUIStyle[customStyles] };
            for (int i = 0; i < customStyles; i++)
                skin.customStyles[i] = new GUIStyle { name = name + ".style" + i, normal = new GUIStyleState { background = Art(name + ".style" + i) } };
            return skin;
        }

        static Camera Cam(string name, float x, float y, float size, string tag = null)
        {
            Camera c = Obj<Camera>(name, x, y, -10, null, tag);
            c.orthographicSize = size;
            return c;
        }

        /// <summary>The loading screen that the scripts instantiate before a LoadLevel.</summary>
        static GameObject LoadScreenPrefab()
        {
            GameObject p = Prefab("LoadScreen");
            p.AddComponent<GUITexture>().texture = Art("Loading");
            p.AddComponent<LoadScreen>();
            return p;
        }

        /// <summary>An object kept out of the scene, for the scripts to instantiate.</summary>
        static GameObject Prefab(string name)
        {
            return Engine.MakePrefab(new GameObject(name));
        }
    }
}
