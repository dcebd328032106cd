// Stand-in for the Unity engine's physics, audio, particle and rendering components. No physics
// engine or renderer is rebuilt: each holds the values the game sets and reads. Collision and
// trigger messages are sent by the host (a test plays the physics engine).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public Vector2 centerOfMass;
        public bool isKinematic;
        public float gravityScale = 1;
    }

    public struct JointMotor2D { public float motorSpeed; public float maxMotorTorque; }
    public struct JointSuspension2D { public float dampingRatio; public float frequency; public float angle; }

    public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
    public class WheelJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public JointSuspension2D suspension;
        public bool useMotor;
    }
    public class SpringJoint2D : Joint2D { public float distance; public float frequency; public float dampingRatio; }

    public class PhysicsMaterial2D : Object { public float friction = 0.4f; public float bounciness; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
    }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }

    public class ConstantForce2D : Behaviour { public Vector2 relativeForce; public Vector2 force; }

    /// <summary>What a collision message carries: the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject _Other) { gameObject = _Other; }
        public GameObject gameObject { get; private set; }
        public Collider2D collider { get { return gameObject.GetComponent<Collider2D>(); } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        float mVolume = 1;
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, as nothing is played; in Unity it turns false
        /// once a clip without loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    public class EllipsoidParticleEmitter : Component { public bool emit = true; }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int vertexCount { get { return vertices.Length; } }
        /// <summary>
        /// Does nothing in this stub; Unity recomputes the mesh bounds from its vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }
    public class MeshFilter : Component
    {
        Mesh mMesh;
        public Mesh mesh { get { return mMesh ?? (mMesh = new Mesh()); } set { mMesh = value; } }
        /// <summary>
        /// mesh and sharedMesh are one object in this stub, whereas in Unity reading mesh gives the
        /// filter its own copy of a shared mesh.
        /// </summary>
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
        internal override Component CloneFor(GameObject _Owner)
        {
            MeshFilter copy = (MeshFilter)base.CloneFor(_Owner);
            if (mMesh != null) copy.mMesh = new Mesh { vertices = (Vector3[])mMesh.vertices.Clone() };
            return copy;
        }
    }
    public class Material : Object { }
    public class Renderer : Component { public bool enabled = true; public Material sharedMaterial; public Material material; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>The camera tagged MainCamera; a scene would hold one, so a blank one is made when none is there.</summary>
        public static Camera main {
            get {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go.GetComponent<Camera>();
            }
        }
    }

    public class Canvas : Behaviour { }
    public class CanvasRenderer : Component
    {
        float mAlpha = 1;
        public void SetAlpha(float _Alpha) { mAlpha = _Alpha; }
        public float GetAlpha() { return mAlpha; }
    }
    public class CanvasGroup : Behaviour { public float alpha = 1; }
}
