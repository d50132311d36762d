// Stand-in for the Unity 4 engine's 2D physics (UnityEngine): bodies that fall under gravity and
// move by their velocity, and box colliders whose overlaps send OnTriggerEnter2D and
// OnTriggerExit2D, one step after each FixedUpdate.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        Vector2 speed;
        bool sleeping;

        /// <summary>Setting a non-zero velocity wakes the body.</summary>
        public Vector2 velocity
        {
            get { return speed; }
            set
            {
                speed = value;
                if (value.x != 0 || value.y != 0) sleeping = false;
            }
        }

        /// <summary>Stops the body and holds it where it is until it is woken.</summary>
        public void Sleep()
        {
            speed = new Vector2(0, 0);
            sleeping = true;
        }

        public void WakeUp() { sleeping = false; }

        internal void Step()
        {
            if (sleeping) return;
            speed.y -= 9.81f * gravityScale * 0.02f;
            transform.position += (Vector3)speed * 0.02f;
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x + center.x - b.x - other.center.x) < (size.x + other.size.x) / 2
                && System.Math.Abs(a.y + center.y - b.y - other.center.y) < (size.y + other.size.y) / 2;
        }
    }

    static class Physics2D
    {
        static Dictionary<long, BoxCollider2D[]> touching = new Dictionary<long, BoxCollider2D[]>();

        internal static void Step()
        {
            foreach (Object body in Object.FindObjectsOfType(typeof(Rigidbody2D))) ((Rigidbody2D)body).Step();

            Object[] boxes = Object.FindObjectsOfType(typeof(BoxCollider2D));
            Dictionary<long, BoxCollider2D[]> now = new Dictionary<long, BoxCollider2D[]>();
            List<BoxCollider2D[]> entering = new List<BoxCollider2D[]>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = (BoxCollider2D)boxes[i], b = (BoxCollider2D)boxes[j];
                    if (!a.Overlaps(b)) continue;
                    long key = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
                    now[key] = new[] { a, b };
                    if (!touching.ContainsKey(key)) entering.Add(now[key]);
                }
            List<BoxCollider2D[]> leaving = new List<BoxCollider2D[]>();
            foreach (KeyValuePair<long, BoxCollider2D[]> pair in touching)
                if (!now.ContainsKey(pair.Key)) leaving.Add(pair.Value);
            touching = now;

            foreach (BoxCollider2D[] pair in entering) Tell("OnTriggerEnter2D", pair);
            foreach (BoxCollider2D[] pair in leaving) Tell("OnTriggerExit2D", pair);
        }

        /// <summary>Both sides hear of it while both are active; a pair that went inactive is dropped.</summary>
        static void Tell(string message, BoxCollider2D[] pair)
        {
            if (!pair[0].gameObject.activeInHierarchy || !pair[1].gameObject.activeInHierarchy) return;
            Player.Notify(pair[0].gameObject, message, pair[1]);
            if (pair[0].gameObject.activeInHierarchy && pair[1].gameObject.activeInHierarchy)
                Player.Notify(pair[1].gameObject, message, pair[0]);
        }
    }
}
