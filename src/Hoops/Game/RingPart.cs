using UnityEngine;

namespace Hoops.Game
{
    /// <summary>
    /// A rim or the middle (the hole) of the ring, with its own trigger box.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    public class RingPart : MonoBehaviour
    {
        public Ring Ring;
        public bool IsMiddle;

        private void OnTriggerEnter2D(Collider2D other)
        {
            Ring.OnPartTouch(IsMiddle, other);
        }
    }
}
