/*
 * Forces the attached camera's viewport to cover the whole screen every frame.
 */
using UnityEngine;

public class ResetCamera : MonoBehaviour
{
    private Camera Camera;

    void Awake()
    {
        this.Camera = this.GetComponent<Camera>();
    }

    void Update()
    {
        this.Camera.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
    }
}
