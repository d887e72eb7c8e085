// Stand-in for the Unity engine's UI and audio: CanvasGroup, Graphic, Image, Text and Button (no
// renderer: they hold their state), AudioClip and AudioSource (no audio device: a played clip is
// logged by name).
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("[Audio] " + clip.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// The placeholder art has no size of its own, so the image keeps its size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
