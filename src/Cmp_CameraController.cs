/*
 * Registers with its actor like every ComponentBase and exposes the camera parent transform
 * assigned in the Inspector.
 */
using UnityEngine;

public class Cmp_CameraController : ComponentBase<Cmp_CameraController>
{
    [SerializeField] private float _RotationSpeed;
    [SerializeField] private Vector2 _RotationRange;
    [SerializeField] private Transform _CameraParent;

    public Transform CameraParent { get { return _CameraParent; } }

    private void Start()
    {
        
    }
}
