/*
 * Base for screens that show and hide by fading a CanvasGroup. Fade keeps the object active,
 * tweens alpha to 1 or 0 over 0.6 s or at once, and turns input on or off with it. On fade-in it
 * also calls the OnShow hook.
 */
using UnityEngine;
using DG.Tweening;

namespace Hoops.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class BaseUI : MonoBehaviour
    {
        public bool IsActive;
        public bool BackButtonReact; // Back Key React, android only

        private void Awake()
        {
            IsActive = gameObject.activeSelf;
        }

        protected virtual void OnShow() {}

        public void Fade(bool fadeIn, bool instant)
        {
            IsActive = fadeIn;

            gameObject.SetActive(true);
            var group = GetComponent<CanvasGroup>();
            // Stops any running tween first, so a new fade does not fight a half-finished one.
            group.DOKill();
            group.DOFade(fadeIn ? 1 : 0, instant ? 0f : 0.6f);
            group.interactable = fadeIn;
            group.blocksRaycasts = fadeIn;

            if (fadeIn)
            {
                OnShow();
            }
        }

        protected Hoops.Game.GameController GetController()
        {
            return (Hoops.Util.MonoSingleton<Hoops.Game.GameController>.Instance);
        }

        public void OnBack()
        {
            GetController().OnTitle();
        }
    }
}
