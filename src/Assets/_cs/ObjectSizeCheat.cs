using UnityEngine;

// The size of a row prefab as set on the prefab, which a scroll view lays its rows out by.
public class ObjectSizeCheat : MonoBehaviour {

    /// <summary>
    /// The example's rows set 185 x 40, with left, center or right.
    /// </summary>
    public float width;
    public float height;
    public string align = "center";
}
