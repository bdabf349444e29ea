/*
 * Turns 2D input into a horizontal world direction relative to the camera, with y zeroed before
 * normalizing.
 */
using UnityEngine;

public static class Calcules
{
    public static Vector3 GetDesiredDirectionWithMagnitude(Vector2 input, Camera camera)
    {
        Vector3 forward = camera.transform.forward;
        Vector3 right = camera.transform.right;
        forward.y = 0f;
        right.y = 0f;
        return forward.normalized * input.y + right.normalized * input.x;
    }
}
