/*
 * Caches the required BoxCollider2D in Start and exposes it read-only; it stays null until Start
 * runs.
 */
using UnityEngine;

namespace Egg.Characters
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class BodyCollider : MonoBehaviour
    {
        private BoxCollider2D _collider;
        public BoxCollider2D collider { get { return _collider; } }

        // Use this for initialization
        void Start()
        {
            _collider = GetComponent<BoxCollider2D>();
        }
    }
}
