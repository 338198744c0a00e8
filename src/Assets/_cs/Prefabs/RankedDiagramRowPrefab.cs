/*
 * Sizes one bar row of a ranked diagram to a fixed 185 by 40 and labels it with a position and a
 * count.
 */
using UnityEngine;

public class RankedDiagramRowPrefab : MonoBehaviour {

    public GameObject sliced_sprite_;
    public GameObject pos_text_;
    public GameObject quantity_text_;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Example: Init("10", 42) shows "10's" and "42" and puts the count text at world x 180, 5
    /// units inside the 185 bar width. Only x changes; y and z are kept.
    /// </summary>
    public void Init(string pos, int quantity) {
        float width = 185.0f;


        sliced_sprite_.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(width, 40.0f);
        pos_text_.GetComponent<tk2dTextMesh>().text = pos + "'s";
        pos_text_.GetComponent<tk2dTextMesh>().Commit();
        quantity_text_.GetComponent<tk2dTextMesh>().text = quantity.ToString();
        quantity_text_.GetComponent<tk2dTextMesh>().Commit();

        float new_pos_x = width - 5.0f;

        quantity_text_.transform.position = new Vector3(new_pos_x, quantity_text_.transform.position.y, quantity_text_.transform.position.z);
    }
}
