// Stand-in for Unity's packages used by the game: navigation, the Input System and TextMeshPro.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        private Vector3? destination;
        public float speed, acceleration;
        public void SetDestination(Vector3 target) => destination = target;
        public void ResetPath() => destination = null;

        /// <summary>
        /// Moves straight at full speed and ignores acceleration and the navmesh; Unity's agent
        /// plans a path and accelerates.
        /// </summary>
        private void Update()
        {
            if (destination is not Vector3 target) return;
            var step = target - transform.position;
            var reach = speed * Time.deltaTime;
            transform.position = step.sqrMagnitude <= reach * reach ? target : transform.position + step.normalized * reach;
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly HashSet<InputAction> enabled = new();
        private readonly string binding;
        private object value;
        public event Action<CallbackContext> performed, canceled;

        public InputAction(string name, string binding) => this.binding = binding;

        public void Enable() => enabled.Add(this);

        public void Disable()
        {
            enabled.Remove(this);
            if (value != null) Set(null);
        }

        public static void Send(string controlPath, object value) =>
            enabled.Where(a => a.binding == controlPath).ToList().ForEach(a => a.Set(value));

        private void Set(object value)
        {
            this.value = value;
            (value == null ? canceled : performed)?.Invoke(new CallbackContext(value));
        }

        public record struct CallbackContext(object value)
        {
            /// <summary>
            /// A type mismatch gives default here; Unity throws.
            /// </summary>
            public T ReadValue<T>() => value is T t ? t : default;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component { public string text; }
}
