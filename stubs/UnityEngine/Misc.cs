// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI): state-keeping components and assets that draw
// or play nothing (renderers, materials, meshes, audio, animator, particles, GUI text), and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] materials = new Material[0];
        [NonSerialized] bool instanced;
        public Material[] sharedMaterials { get => (Material[])materials.Clone(); set { materials = (Material[])(value ?? new Material[0]).Clone(); instanced = false; } }
        /// <summary>
        /// Internal here, while Unity's Renderer.sharedMaterial is public, so outside code must go
        /// through sharedMaterials or material.
        /// </summary>
        internal Material sharedMaterial { get => materials.Length > 0 ? materials[0] : null; set => sharedMaterials = new[] { value }; }
        /// <summary>The renderer's own copy of its first material (made on first access, as Unity does).</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    if (materials.Length == 0) materials = new Material[1];
                    materials[0] = materials[0] == null ? new Material { name = "Default-Material (Instance)" } : new Material(materials[0]) { name = materials[0].name + " (Instance)" };
                    instanced = true;
                }
                return materials[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Material() { name = "Material"; }
        public Material(Material source) { name = source.name; foreach (var kv in source.vectors) vectors[kv.Key] = kv.Value; }
        public void SetVector(string propertyName, Vector4 vector) => vectors[propertyName] = vector;
        public Vector4 GetVector(string propertyName) => vectors.TryGetValue(propertyName, out var v) ? v : default;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int subMeshCount = 1;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh here returns the shared mesh itself, while Unity returns a copy of it made
        /// for this filter on first access, so changes through mesh here also reach every other
        /// user of the same mesh.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The width, height and depth are ignored and not stored, unlike Unity, where the texture
        /// keeps them as its size and depth buffer settings.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between keys, clamped to the first and last key.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        /// <summary>
        /// Unity evaluates between keys with each key's tangents (a cubic curve), so values between
        /// keys match Unity only where that curve happens to be a straight line.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Plays when its object becomes active (playOnAwake), stops when it is deactivated; alive while playing and,
    /// unless it loops, until duration seconds (scaled time) after Play.</summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true, loop = true;
        public float duration = 5f;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;
        public bool isPlaying => playing && (loop || Time.time - startTime < duration);
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() => playing = false;
        /// <summary>
        /// Ignores withChildren and counts only the playing state, unlike Unity, where IsAlive
        /// stays true after Stop while emitted particles remain and, with withChildren, also checks
        /// child systems.
        /// </summary>
        public bool IsAlive() => isPlaying;
        public bool IsAlive(bool withChildren) => isPlaying;
        internal override void EngineActive(bool active) { if (!active) Stop(); else if (playOnAwake) Play(); }
    }

    public class ParticleEmitter : Component
    {
        public bool enabled = true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Keeps what plays: the clip and whether it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Pause() => playing = false;
        public void Stop() => playing = false;
        /// <summary>
        /// Both PlayOneShot overloads do nothing here, unlike Unity, which plays the clip once over
        /// whatever the source is playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        internal override void EngineActive(bool active) { if (!active) Stop(); else if (playOnAwake && clip != null) Play(); }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class GUITexture : Behaviour { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace Boo.Lang
{
    internal class Marker { }
}

namespace UnityScript.Lang
{
    internal class Marker { }
}
