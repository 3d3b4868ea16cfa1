/*
 * Plays the player's Animator states by name, starting idle; the controller switches to jumping
 * while walking and back on arrival.
 */
using UnityEngine;

namespace Gameplay
{
    public class Player : MonoBehaviour
    {
        [SerializeField]
        private Animator _animator;
        
        private void Start()
        {
            PlayIdleAnimation();
        }

        public void PlayMoveAnimation()
        {
            _animator.Play("Player-Jump");
        }

        public void PlayIdleAnimation()
        {
            _animator.Play("Player-Idle");
        }
    }
}
