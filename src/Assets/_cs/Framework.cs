using UnityEngine;

// The game's framework: the script on the scene's one framework object, which also holds the managers and the server API.
public class Framework : MonoBehaviour {

    public static Framework Instance { get; private set; }

    /// <summary>
    /// Instance is null until the framework is woken, and each later framework's Awake replaces it.
    /// </summary>
    void Awake() {
        Instance = this;
    }

    public T InstanceComponent<T>() where T : Component {
        return GetComponent<T>();
    }

    public GraphicsManager graphics_manager() {
        return GetComponent<GraphicsManager>();
    }

    public AudioManager audio_manager() {
        return GetComponent<AudioManager>();
    }
}
