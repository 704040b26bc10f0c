/*
 * A serializable record holding a quality level's name and two flags: screen-capture use and low
 * fill-rate device.
 */
using System;
using UnityEngine;

[Serializable]
public class GraphicQualitySettings
{
    public string qualityName;

    public bool isUsingScreenCapture;
    public bool isLowFillRateDevice;
}
