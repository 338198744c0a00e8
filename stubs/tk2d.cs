// Stand-in of 2D Toolkit (tk2d), the renderer the prefabs are drawn with; it draws nothing.
// It keeps what would be drawn: the committed text and its colour, the sprite shown, the sliced sprite's size.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
    public string text;
    public Color color;
    public string committed_text_;

    // The text shows once it is committed.
    public void Commit() {
        committed_text_ = text;
    }
}

public class tk2dSprite : MonoBehaviour {
    public int spriteId;
    public List<string> sprite_names_ = new List<string>();

    // The id of a sprite is its index in the sprite's collection of names.
    public int GetSpriteIdByName(string name) {
        return sprite_names_.IndexOf(name);
    }
}

public class tk2dSlicedSprite : MonoBehaviour {
    public Vector2 dimensions;
}
