/*
 * Each method starts one playback on one of three sources. Music and ambience play the clip
 * already set on their own source. Every effect goes through the one shared effects source as a
 * one-shot, so effects can overlap there.
 */
using Gameplay;
using UnityEngine;

namespace Util
{
    /// <summary>
    /// Plays the looping music and ambience and the one-shot effects.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        [SerializeField]
        private AudioSource _musicSource;

        [SerializeField]
        private AudioSource _ambientSource;

        [SerializeField]
        private AudioSource _effectsSource;

        [SerializeField]
        private AudioClip _treePlantClip;

        [SerializeField]
        private AudioClip _boardFallClip;

        [SerializeField]
        private AudioClip[] _walkClips;

        public void PlayMusic()
        {
            _musicSource.Play();
        }

        public void PlayAmbient()
        {
            _ambientSource.Play();
        }

        public void Play(AudioType type)
        {
            // Any AudioType other than TreePlant gets the board-fall clip.
            _effectsSource.PlayOneShot(type == AudioType.TreePlant ? _treePlantClip : _boardFallClip);
        }

        public void PlayRandomWalk()
        {
            // The int overload of Random.Range leaves out the upper end, so with two clips the
            // index is 0 or 1.
            _effectsSource.PlayOneShot(_walkClips[Random.Range(0, _walkClips.Length)]);
        }
    }
}
