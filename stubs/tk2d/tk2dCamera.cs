// Replaces 2D Toolkit's tk2dCamera, tk2dCameraSettings and tk2dUIProgressBar: they keep their values.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

    // The resolution the camera renders at: the screen's.
    public Vector2 TargetResolution { get { return new Vector2(Screen.width, Screen.height); } }
}

[Serializable]
public class tk2dCameraSettings
{
    public float orthographicPixelsPerMeter = 100f;
}

public class tk2dUIProgressBar : MonoBehaviour
{
    public float Value;
}
