// Stand-in for Unity's built-in components (not Unity): a small rigid body step with no gravity and no
// collision detection, and renderers, particles, animator, audio and texture that keep what the scripts
// set so the host can read it back. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float drag;
        /// <summary>
        /// Kept but never read: no gravity acts here, unlike Unity, where a dynamic body falls by
        /// gravity times this scale.
        /// </summary>
        public float gravityScale = 1;
        public bool isKinematic;
        public bool freezeRotation;
        Vector2 force;
        float torque;
        Vector2? target;

        public void AddForce(Vector2 force) { this.force += force; }
        public void AddTorque(float torque) { this.torque += torque; }
        //the body is placed there on the next fixed step
        public void MovePosition(Vector2 position) { target = position; }

        internal override void Simulate(float dt)
        {
            var p = transform.position;
            // A kinematic body here moves only through MovePosition and ignores its velocity,
            // unlike Unity, where a kinematic Rigidbody2D also moves by the velocity it is given.
            if (target.HasValue)
                transform.position = new Vector3(target.Value.x, target.Value.y, p.z);
            else if (!isKinematic)
            {
                velocity = (velocity + force * (dt / mass)) * (1 / (1 + drag * dt));
                transform.position = p + (Vector3)(velocity * dt);
                transform.position.z = p.z;
                if (!freezeRotation)
                {
                    // Torque is divided by mass here; Unity divides it by the body's rotational
                    // inertia.
                    angularVelocity += torque * dt / mass;
                    transform.eulerAngles.z += angularVelocity * dt;
                }
            }
            force = Vector2.zero;
            torque = 0;
            target = null;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float mass = 1;
        Vector3 torque;

        public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }

        internal override void Simulate(float dt)
        {
            angularVelocity += torque * (dt / mass);
            // Angular velocity is added to the Euler angles as degrees, while Unity's
            // Rigidbody.angularVelocity is in radians per second; no gravity or drag acts here
            // either.
            transform.eulerAngles += angularVelocity * dt;
            torque = Vector3.zero;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public class BoxCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    //what one object is told of a collision with another
    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collider2D collider { get; }
        public Vector2 relativeVelocity { get; }
        public ContactPoint2D[] contacts { get; }

        public Collision2D(GameObject other, Vector2 relativeVelocity, Vector2 point)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public class DistanceJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class SpriteRenderer : Behaviour { }

    public class TrailRenderer : Component
    {
        public float time = 5;
    }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        float startSpeed = 5, gravityModifier, startLifetime = 5, rateOverTime = 10;

        public void Play() { isPlaying = true; }

        public MainModule main { get { return new MainModule { ps = this }; } }
        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
        }

        //views on the particle system, as in Unity: setting them sets the system
        public struct MainModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value.constant; } }
            public MinMaxCurve gravityModifier { get { return ps.gravityModifier; } set { ps.gravityModifier = value.constant; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value.constant; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value.constant; } }
        }
    }

    //keeps its parameters; a trigger reads as a set bool, as in Unity
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays set until SetBool clears it, whereas Unity's animator resets a trigger
        /// once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v; }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        //a placeholder clip of the given length
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even past the clip's length; in Unity it turns false
        /// when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Canvas : Behaviour { }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public enum TextureFormat { RGB24 }

    //an RGB24 pixel buffer
    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        //copies the screen, which is blank (black): there is no renderer
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                Array.Clear(pixels, ((destY + y) * width + destX) * 3, Math.Min((int)source.width, width - destX) * 3);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }
}

//named only in the scripts' using lines
namespace UnityEngine.Audio { internal class Unused { } }
namespace UnityEngine.EventSystems { internal class Unused { } }
