/*
 * Moves the player through the Input System, easing speed toward a target instead of setting it
 * instantly. Awake creates the input-actions object, subscribes handlers that store the move
 * vector and run flag, and listens to a pause event that toggles input. Update eases
 * CurrentMovementVelocity toward walk or run speed scaled by stick magnitude, then writes debug
 * values to three labels. FixedUpdate turns MovementDirection into a camera-relative direction,
 * sets the Rigidbody velocity from it and the eased speed, and turns the body toward it. The input
 * callbacks, Update and FixedUpdate share state only through the public properties.
 */
using Prototype;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Character
{
    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(Collider))]
    public class MovementController : MonoBehaviour
    {

        public bool IsRunning { get; private set; } = false;
        public Vector2 MovementDirection { get; private set; } = Vector2.zero;
        public float CurrentMovementVelocity { get; private set; } = 0f;

        private PlayerInput input;
        private Rigidbody rigidbody;

        [Header("The Main Camera reference for moviment direction")]
        [SerializeField] private Camera characterCameraReference;

        [Header("Character behaviour values")]
        [SerializeField][Range(0, 3)] private float increaseVelocityLerp = 2f;
        [SerializeField][Range(0, 3)] private float decreaseVelocityLerp = 2f;
        [SerializeField] private float movementVelocity = 3f;
        [SerializeField] private float runningVelocity = 4.2f;
        [SerializeField] private float rotationVelocity = 10f;

        // gui components
        [SerializeField] private TextMeshProUGUI tmp_valocity_value;
        [SerializeField] private TextMeshProUGUI tmp_direction_value;
        [SerializeField] private TextMeshProUGUI tmp_directionMag_value;

        private void Awake()
        {
            // Created in Awake, which runs before OnEnable, so SetInputEnable always has an object
            // to act on.
            input = new();
            input.Character.Moviment.performed += ctx => MovementDirection = ctx.ReadValue<Vector2>();
            // Canceled fires when the stick returns to rest, which resets the direction so speed
            // eases down to zero.
            input.Character.Moviment.canceled += ctx => MovementDirection = Vector2.zero;
            input.Character.Run.performed += ctx => HandleStartRunningCommand();
            input.Character.Run.canceled += ctx => HandleStopRunningCommand();
            input.Character.Dash.performed += ctx => HandleOnDashPerformed();
            // A static event subscription: a true value pauses and disables the actions.
            UIPauseController.OnPauseCommand += HandleOnPause;
            input.Enable();
        }

        private void Start()
        {
            rigidbody = GetComponent<Rigidbody>();
            // Falls back to Camera.main when no camera is assigned in the inspector.
            if (characterCameraReference == null)
                characterCameraReference = Camera.main;
        }

        private void OnEnable() => SetInputEnable(true);
        private void OnDisable() => SetInputEnable(false);

        private void FixedUpdate() => HandleMovement();
        private void Update()
        {
            UpdateMovementValues();
            updateTxtMeshGui();
        }

        private void UpdateMovementValues()
        {
            // For example, a half-tilted stick (magnitude 0.5) gives 2.1 when running, 1.5 when
            // walking, and 0 with no input.
            float desiredMoveVelocity =
                MovementDirection == Vector2.zero ? 0f :
                IsRunning ? MovementDirection.magnitude * runningVelocity :
                MovementDirection.magnitude * movementVelocity;

            // Slowing down and speeding up use separate rates, so each can be tuned independently.
            float lerpingVelocity = CurrentMovementVelocity > desiredMoveVelocity
                ? decreaseVelocityLerp * Time.deltaTime
                : increaseVelocityLerp * Time.deltaTime;

            // At rate 2 and 60 fps, each frame closes 1/30 of the gap, so going from 0 toward 3
            // reaches 0.1 after the first frame.
            CurrentMovementVelocity = Mathf.Lerp(CurrentMovementVelocity, desiredMoveVelocity, lerpingVelocity);
        }

        private void HandleMovement()
        {
            Vector3 desiredDirection = Calcules.GetDesiredDirectionWithMagnitude(MovementDirection, characterCameraReference);

            // The physics step uses the speed last computed in Update.
            rigidbody.velocity = desiredDirection * CurrentMovementVelocity;
            HandlePlayerRotation(desiredDirection);
        }

        private void HandlePlayerRotation(Vector3 direction)
        {
            if (direction == Vector3.zero) return;
            Quaternion newRotation = Quaternion.LookRotation(direction);
            transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * rotationVelocity);
        }

        private void updateTxtMeshGui()
        {
            tmp_valocity_value.text = "movement velocity: " + CurrentMovementVelocity.ToString();
            tmp_direction_value.text = "movement direction: " + MovementDirection.ToString();
            // A display value only: the direction magnitude times the eased speed.
            tmp_directionMag_value.text = "magnitude: " + (MovementDirection.magnitude * CurrentMovementVelocity).ToString();
        }

        private void HandleStartRunningCommand()
        {
            IsRunning = true;
        }

        private void HandleStopRunningCommand()
        {
            IsRunning = false;
        }

        private void HandleOnDashPerformed()
        {
            Prototype.Logger.Log("DASHHHH!");
        }

        // Control Envent Handles
        private void SetInputEnable(bool status)
        {
            if (status)
                input.Enable();

            if (!status)
                input.Disable();
        }

        private void HandleOnPause(bool IsPaused)
        {
            // Pausing disables the actions and unpausing re-enables them, whether or not this
            // component is enabled.
            SetInputEnable(!IsPaused);
        }
    }
}
