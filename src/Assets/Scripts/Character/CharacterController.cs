/*
 * Moves a Rigidbody character each physics step from a 2D input vector that InputController
 * samples every frame from the Horizontal and Vertical axes. HandleMovement turns that vector into
 * a camera-relative direction, sets the velocity from it, and eases the facing toward it.
 * FixedUpdate reads whatever Update stored most recently.
 */
using System;
using UnityEngine;

namespace PlayerScripts
{
    [RequireComponent(typeof(InputController))]
    [SelectionBase]
    public class CharacterController : MonoBehaviour
    {
        [Header("Movimentation and Controll")]
        [SerializeField] private Camera mainCameraReference;
        [SerializeField] private InputController controller;
        [SerializeField] private float rotationVelocity = 10f;
        [SerializeField] private float CharacterMovimentVelocity = 6.4f;
        private Rigidbody rigidbody;
        private void Awake()
        {
        }

        /// <summary>
        /// The Rigidbody is fetched once here and reused on every physics step.
        /// </summary>
        private void Start() => rigidbody = GetComponent<Rigidbody>();
        private void FixedUpdate() => HandleMovement();
        private void HandleMovement()
        {
            Vector3 desiredDirection = Calcules.GetDesiredDirectionWithMagnitude(controller.MovementDirection, mainCameraReference);

            // Velocity is set directly rather than applied as a force, so speed equals the
            // returned vector's length times CharacterMovimentVelocity. For example, a length of
            // 0.5 at 6.4 gives 3.2 units per second.
            rigidbody.velocity = desiredDirection * CharacterMovimentVelocity;
            HandlePlayerRotation(desiredDirection);
        }
        private void HandlePlayerRotation(Vector3 direction)
        {
            // LookRotation has no defined facing for a zero vector, so an idle character keeps its
            // last rotation.
            if (direction == Vector3.zero) return;
            Quaternion newRotation = Quaternion.LookRotation(direction);
            // Each call moves a fraction of the remaining angle, so turning slows near the target.
            // For example, 0.02 × 10 = 0.2 of the gap per physics step.
            transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * rotationVelocity);
        }

        private void Interact()
        {

        }
        private void Action()
        {

        }
        private void Dash()
        {

            Debug.Log("dash!!!");

        }
        private void Sprint()
        {
            Debug.Log("Sprint!!!");

        }
    }
    public class InputController : MonoBehaviour
    {
        [SerializeField] private Vector2 _movimentDirection;
        public Vector2 MovementDirection
        {
            get => _movimentDirection;
        }
        public bool IsMoving
        {
            get => _movimentDirection.x != 0 || _movimentDirection.y != 0;
        }
        private void Update()
        {
            // Sampled every rendered frame, with each axis in the range -1 to 1.
            _movimentDirection = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        }

    }
}
