// Stand-in for the DragonBones runtime's UnityFactory and UnityDragonBonesData (DragonBones; not
// available here). It reads the DragonBones JSON (armatures, slots, clips) and builds a GameObject
// with a UnityArmatureComponent and one child with a MeshRenderer per slot. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DragonBones
{
    public class UnityDragonBonesData : ScriptableObject
    {
        [Serializable]
        public class TextureAtlas { }

        // The skeleton JSON; when none is set, the factory reads Resources/<asset name>.json.
        public TextAsset dragonBonesJSON;
        public TextureAtlas[] textureAtlas;
    }

    internal class ArmatureData
    {
        public string name, dragonBonesName;
        public readonly List<string> slots = new List<string>();
        public readonly Dictionary<string, (float duration, int playTimes)> clips = new Dictionary<string, (float, int)>();
    }

    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        private readonly List<ArmatureData> armatures = new List<ArmatureData>();
        // Loaded data with no skeleton JSON (art missing): any armature built from it has no slots.
        private readonly List<string> placeholders = new List<string>();

        public void Clear(bool disposeData = true)
        {
            armatures.Clear();
            placeholders.Clear();
        }

        /// <summary>
        /// isUGUI, armatureScale and texScale are ignored here, and no texture atlas is loaded,
        /// which the DragonBones runtime does from the same data.
        /// </summary>
        public void LoadData(UnityDragonBonesData data, bool isUGUI = false, float armatureScale = 0.01f, float texScale = 1.0f)
        {
            string json = data.dragonBonesJSON != null ? data.dragonBonesJSON.text : Resources.Load<TextAsset>(data.name)?.text;
            if (string.IsNullOrEmpty(json)) { placeholders.Add(data.name); return; }
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement root = doc.RootElement;
                string dbName = Str(root, "name") ?? data.name;
                float rootRate = Num(root, "frameRate", 24);
                if (!root.TryGetProperty("armature", out JsonElement list)) return;
                foreach (JsonElement a in list.EnumerateArray())
                {
                    var arm = new ArmatureData { name = Str(a, "name"), dragonBonesName = dbName };
                    float rate = Num(a, "frameRate", rootRate);
                    if (a.TryGetProperty("slot", out JsonElement slots))
                        foreach (JsonElement s in slots.EnumerateArray()) arm.slots.Add(Str(s, "name"));
                    if (a.TryGetProperty("animation", out JsonElement clips))
                        foreach (JsonElement c in clips.EnumerateArray())
                            arm.clips[Str(c, "name")] = (c.TryGetProperty("duration", out _) ? Num(c, "duration", 0) / rate : 1f, (int)Num(c, "playTimes", 1));
                    armatures.Add(arm);
                }
            }
        }

        /// <summary>
        /// skinName, textureAtlasName and isUGUI are ignored, so no skin or texture is applied and
        /// no UGUI armature is built, unlike the DragonBones runtime.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName = "", string skinName = "", string textureAtlasName = "", GameObject gameObject = null, bool isUGUI = false)
        {
            ArmatureData data = armatures.Find(a => a.name == armatureName && (string.IsNullOrEmpty(dragonBonesName) || a.dragonBonesName == dragonBonesName));
            if (data == null)
            {
                if (placeholders.Count == 0)
                {
                    Debug.LogWarning("DragonBones: no armature " + armatureName + " in the loaded data.");
                    return null;
                }
                data = new ArmatureData { name = armatureName };
            }
            GameObject go = gameObject != null ? gameObject : new GameObject(armatureName);
            UnityArmatureComponent armature = go.GetComponent<UnityArmatureComponent>() ?? go.AddComponent<UnityArmatureComponent>();
            armature.armatureData = data;
            foreach (string slot in data.slots)
                new GameObject(slot, typeof(MeshRenderer)).transform.SetParent(go.transform, false);
            return armature;
        }

        private static string Str(JsonElement e, string key)
        {
            return e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        private static float Num(JsonElement e, string key, float fallback)
        {
            return e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : fallback;
        }
    }
}
