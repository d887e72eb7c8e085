/*
 * Scrolls two stacked background images to the left forever and, every 30 seconds, cross-fades to
 * the next sprite in BackgroundList.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hoops.Game
{
    public class Background : MonoBehaviour
    {
        public List<Sprite> BackgroundList;
        public Image Img0;
        public Image Img1;
        int Index = 0;
        int BackgroundIndex = 0;
        // Use this for initialization
        void Start()
        {
            // Each image moves 144 units left of its current position over 10 seconds at a
            // constant speed, looping endlessly.
            Img0.transform.DOLocalMoveX(-144f, 10f)
                .SetRelative(true)
                .SetEase(Ease.Linear)
                .SetLoops(-1);
            Img1.transform.DOLocalMoveX(-144f, 10f)
                .SetRelative(true)
                .SetEase(Ease.Linear)
                .SetLoops(-1);
            StartCoroutine(ChangeBackground());
        }
        IEnumerator ChangeBackground()
        {
            while (true)
            {
                yield return new WaitForSeconds(30);
                // Index alternates which image receives the new sprite and fades in, while the
                // other image fades out over the same 2 seconds.
                Index = 1 - Index;
                // With three sprites the shown index goes 1, 2, 0, 1, and so on; an empty list
                // makes the modulo divide by zero.
                BackgroundIndex = (BackgroundIndex + 1) % BackgroundList.Count;
                if (Index == 1)
                {
                    Img1.sprite = BackgroundList[BackgroundIndex];
                    Img1.DOFade(1f, 2f);
                    Img0.DOFade(0f, 2f);
                }
                else
                {
                    Img0.sprite = BackgroundList[BackgroundIndex];
                    Img0.DOFade(1f, 2f);
                    Img1.DOFade(0f, 2f);
                }
            }
        }
    }
}
