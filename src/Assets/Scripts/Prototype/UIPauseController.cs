/*
 * Each Escape press flips this instance's isPaused and raises the static OnPauseCommand with the
 * new value, true on the first press, so listeners need no reference to the component.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Prototype
{
    public class UIPauseController : MonoBehaviour
    {
        public static event Action<bool> OnPauseCommand;

        private readonly InputAction pauseAction = new("Pause", "<Keyboard>/escape");
        private bool isPaused;

        private void Awake()
        {
            pauseAction.performed += ctx => OnPauseCommand?.Invoke(isPaused = !isPaused);
            pauseAction.Enable();
        }
    }
}
