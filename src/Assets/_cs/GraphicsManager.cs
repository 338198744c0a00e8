using System;
using UnityEngine;

public class GraphicsManager : MonoBehaviour {

    private const float layout_width_ = 480.0f;
    private const float layout_height_ = 320.0f;

    // Screen pixels per unit of the 480 x 320 layout the prefabs use, fitted into the screen.
    public float camera_scale() {
        // 960 x 640 gives 2; 1024 x 768 gives min(2.133, 2.4) = 2.133.
        return Math.Min(Screen.width / layout_width_, Screen.height / layout_height_);
    }
}
