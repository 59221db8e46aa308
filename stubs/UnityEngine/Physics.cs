// Stand-in for the Unity engine: 2D bodies and circle colliders; Engine.Frame moves the bodies and
// sends the trigger messages.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only Engine.Frame's velocity step moves a body here, with no gravity, unlike Unity,
        /// whose Rigidbody2D falls under gravity by default.
        /// </summary>
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass);
        }
    }

    /// <summary>
    /// Every collider is a circle of radius about its object's position plus offset.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 offset;
        public float radius = 0.5f;

        internal bool Overlaps(Vector2 point, float pointRadius)
        {
            float dx = transform.position.x + offset.x - point.x;
            float dy = transform.position.y + offset.y - point.y;
            return dx * dx + dy * dy < (radius + pointRadius) * (radius + pointRadius);
        }

        public bool IsTouching(Collider2D collider)
        {
            return gameObject.activeSelf && collider.gameObject.activeSelf && Overlaps((Vector2)collider.transform.position + collider.offset, collider.radius);
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.objects.Where(o => o.activeSelf && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Overlaps(point, radius)).ToArray();
        }
    }
}
