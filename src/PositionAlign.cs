/*
 * Each frame, copies another transform's world position onto this object, leaving its rotation and
 * scale unchanged.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Position Align")]
public class PositionAlign : MonoBehaviour {

    public Transform parentTransform;

    private Transform _transform;

    // Use this for initialization
    void Start ()
    {
        _transform = transform;
    }
    void Update ()
    {
        _transform.position = parentTransform.position;
    }
}
