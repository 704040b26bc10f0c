using System;
using UnityEngine;

/// <summary>
/// The scene's tap source: raises Tapped on each tap or click.
/// </summary>
public class RFR_TouchInput : MonoBehaviour
{
    public static RFR_TouchInput Instance;

    public event Action Tapped;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1") && Tapped != null)
        {
            Tapped();
        }
    }
}
