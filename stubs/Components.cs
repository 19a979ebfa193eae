// Stand-in for the Unity engine, not its code: the physics, rendering and animation components that
// src/ and the start program's scenes use; Engine.cs moves and shows them. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Axis-aligned: the object's rotation is not applied.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        internal bool isVisible;

        internal override void Copied(Dictionary<Object, Object> map) => material = new Material { color = material.color };
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    // Sees view.x by view.y units of the x-z plane, centred on itself.
    public class Camera : Behaviour
    {
        public Vector2 view = new Vector2(20, 20);
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetFloat(string name, float value) => floats[name] = value;

        internal override void Copied(Dictionary<Object, Object> map)
        {
            triggers = new List<string>();
            floats = new Dictionary<string, float>();
        }
    }
}
