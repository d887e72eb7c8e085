using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Hoops.Logic;
using Hoops.Util;

namespace Hoops.Game
{
    /// <summary>
    /// The ring threaded on the track: the track runs through its hole, between its two rim parts.
    /// </summary>
    [RequireComponent(typeof(Rigidbody2D))]
    public class Ring : MonoBehaviour
    {
        public Image Img;
        public float GravityScale = 120f;
        public float JumpSpeed = 300f;

        private Rigidbody2D _body;
        private Vector3 _startPosition;

        private void Awake()
        {
            _body = GetComponent<Rigidbody2D>();
            _body.gravityScale = GravityScale;
            _startPosition = transform.localPosition;
        }

        public void GameReady()
        {
            transform.localPosition = _startPosition;
            _body.velocity = Vector2.zero;
            SetPause(true);
            Img.sprite = Resources.Load<Sprite>("Ring/" + Model.Holder.UserModel.RingIndex);
        }

        public void GameStart()
        {
            SetPause(false);
        }

        public void Jump()
        {
            _body.velocity = new Vector2(0f, JumpSpeed);
        }

        /// <summary>
        /// A paused ring neither moves nor touches anything.
        /// </summary>
        public void SetPause(bool pause)
        {
            _body.simulated = !pause;
        }

        public void PlayGameOverAnimation()
        {
            transform.DOLocalMoveY(-40f, 0.5f).SetRelative();
        }

        /// <summary>
        /// Called by a part of the ring that starts to touch something: a rim on the track ends the
        /// round; any part on an unused item reports it.
        /// </summary>
        public void OnPartTouch(bool isMiddle, Collider2D other)
        {
            if (!_body.simulated)
            {
                return;
            }

            GameController controller = MonoSingleton<GameController>.Instance;
            if (other.GetComponent<Line>() != null)
            {
                if (!isMiddle)
                {
                    controller.OnRingCollision();
                }
                return;
            }

            BaseItem item = other.GetComponent<BaseItem>();
            if (item != null && !item.IsUsed)
            {
                controller.OnItemCollision(isMiddle, item);
            }
        }
    }
}
