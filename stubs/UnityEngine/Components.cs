// Stand-in for UnityEngine's built-in components (Rigidbody, colliders, Animator, Animation, audio,
// Camera, SpriteRenderer) and assets (AudioClip, Sprite, Texture), with the enums the game uses.
// They hold their values; audio logs what it plays and a Rigidbody moves by its velocities.
namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate }

    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity = velocity + force / mass * Time.fixedDeltaTime;
        }

        public void AddTorque(Vector3 torque)
        {
            if (!isKinematic) angularVelocity = angularVelocity + torque / mass * Time.fixedDeltaTime;
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation) angularVelocity = Vector3.zero;
            transform.position = transform.position + velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0) transform.rotation = Quaternion.Axis(angularVelocity / speed, speed * dt * Mathf.Rad2Deg) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger = true;
    }

    public class BoxCollider : Collider { }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;

        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        double playingUntil;

        public bool isPlaying { get { return Time.realtimeD < playingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            playingUntil = Time.realtimeD + clip.length;
            if (!mute && !AudioListener.pause)
                Engine.Log("sound: " + clip.name + " (volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + ")");
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
