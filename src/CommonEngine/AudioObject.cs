/*
 * Asset holding one audio clip, which SoundManager.PlayFX reads through Clip.
 */
using UnityEngine;

namespace CommonEngine.ScriptableObjects
{
    public class AudioObject : ScriptableObject
    {
        [SerializeField] private AudioClip clip;

        public AudioClip Clip { get { return clip; } }
    }
}
