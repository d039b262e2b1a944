// Stand-in for the Unity engine: the built-in components the scripts use. Plain state, no physics
// simulation and no rendering: bodies never move by themselves, and the host reports contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The active object tagged "MainCamera" that has a Camera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null); }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }

        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    /// <summary>A contact with another object; the host makes one to report it.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Rigidbody2D rigidbody
        {
            get { return gameObject.GetComponent<Rigidbody2D>(); }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>The velocity grows by the force times deltaTime (unit mass).</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;

        public bool flipX { get; set; }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Animator : Component
    {
        /// <summary>For the host: every trigger set, in order.</summary>
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}
