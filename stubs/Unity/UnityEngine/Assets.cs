// Stand-in for UnityEngine's asset and camera types: ScriptableObject, GUISkin, Texture, AudioClip, Camera (plain holders).
namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public sealed class GUISkin : ScriptableObject { }

    public class Texture : Object { }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class Camera : Behaviour
    {
        public float depth { get; set; }
    }
}
