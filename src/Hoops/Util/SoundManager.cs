/*
 * Plays a sound once through the object's AudioSource, using the first clip in Clips with exactly
 * that name; an unknown name plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Hoops.Util
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundManager : MonoSingleton<SoundManager>
    {
        public List<AudioClip> Clips;

        public void Play(string name)
        {
            AudioClip clip = Clips.Find(x => x.name == name);
            if (clip != null)
            {
                GetComponent<AudioSource>().PlayOneShot(clip);
            }
        }
    }
}
