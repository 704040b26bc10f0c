/*
 * Each frame, places a separate particle transform at this object's world position plus an offset.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Particle Positioner")]
public class ParticlePositioner : MonoBehaviour {

 
    public Transform particleParent;
    public Vector3 offset;

    private Transform _transform;

    // Use this for initialization
    void Start ()
    {
        _transform = transform;
    }
    void Update ()
    {
        // Sets a fixed world-forward rotation each frame, so the particles keep one orientation
        // however this object turns.
        particleParent.rotation = Quaternion.LookRotation(Vector3.forward);
        particleParent.position = _transform.position + offset;
    }
}
