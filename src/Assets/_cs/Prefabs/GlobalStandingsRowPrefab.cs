/*
 * Fills in one row of a global standings list from Init's arguments and from the current player's
 * data held by ServerAPI. Init writes the ranking name and a placeholder players text, then hides
 * every personal and boss_ element so the row starts from one known state. It then picks the is_dd
 * icon set or the boss_/icon_br_ set. Only when are_you_in_it is true does it show the player's
 * own position text, ordinal suffix sprite and rank, with the rank read from the player record.
 */
using UnityEngine;

public class GlobalStandingsRowPrefab : MonoBehaviour {

    /// <summary>
    /// Each field is wired in the Unity inspector and must carry the component Init asks for, a
    /// tk2dTextMesh or a Renderer. GetComponent returns null otherwise, and the chained .text or
    /// .enabled access then throws.
    /// </summary>
    public GameObject players_text_mesh_;
    public GameObject ranking_text_mesh_;
    public GameObject players_sprite_;
    public GameObject icon_dr_sprite_;
    public GameObject your_icon_dr_sprite_;
    public GameObject your_nd_sprite_;
    public GameObject your_player_position_text_mesh_;
    public GameObject your_pos_left_sprite_;
    public GameObject your_pos_right_sprite_;
    public GameObject your_ranking_text_mesh_;
    public GameObject your_rd_sprite_;
    public GameObject your_st_sprite_;
    public GameObject your_th_sprite_;
    public GameObject dd_indicator_sprite_;
    public GameObject icon_br_sprite_;
    public GameObject boss_your_st_sprite_;
    public GameObject boss_your_nd_sprite_;
    public GameObject boss_your_rd_sprite_;
    public GameObject boss_your_th_sprite_;
    public GameObject boss_your_pos_left_sprite_;
    public GameObject boss_your_pos_right_sprite_;
    public GameObject boss_your_icon_br_sprite_;
    public GameObject boss_indicator_sprite_;
    public GameObject pos_sprite_;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// is_dd selects one of two visual sets for the whole row: the icon_dr_/your_ sprites when
    /// true, the icon_br_/boss_ sprites when false.
    /// </summary>
    public void Init(bool is_dd, string ranking_name, int players_quantity, bool are_you_in_it, int your_ranking, int your_position) {
        // tk2dTextMesh rebuilds its mesh only on Commit, so every text assignment here is followed
        // by Commit.
        ranking_text_mesh_.GetComponent<tk2dTextMesh>().text = ranking_name;
        ranking_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
        // The players text is always set to a fixed placeholder string.
        players_text_mesh_.GetComponent<tk2dTextMesh>().text = "----";
        players_text_mesh_.GetComponent<tk2dTextMesh>().Commit();

        // Hide all personal and boss_ elements first, so only the branches below decide what
        // becomes visible when a row is initialised again.
        your_player_position_text_mesh_.GetComponent<Renderer>().enabled = false;
        your_ranking_text_mesh_.GetComponent<Renderer>().enabled = false;
        icon_dr_sprite_.GetComponent<Renderer>().enabled = false;
        your_icon_dr_sprite_.GetComponent<Renderer>().enabled = false;
        your_pos_left_sprite_.GetComponent<Renderer>().enabled = false;
        your_pos_right_sprite_.GetComponent<Renderer>().enabled = false;
        your_st_sprite_.GetComponent<Renderer>().enabled = false;
        your_nd_sprite_.GetComponent<Renderer>().enabled = false;
        your_rd_sprite_.GetComponent<Renderer>().enabled = false;
        your_th_sprite_.GetComponent<Renderer>().enabled = false;
        icon_br_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_icon_br_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_pos_left_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_pos_right_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_st_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_nd_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_rd_sprite_.GetComponent<Renderer>().enabled = false;
        boss_your_th_sprite_.GetComponent<Renderer>().enabled = false;
        boss_indicator_sprite_.GetComponent<Renderer>().enabled = false;


        // After this block exactly one of the two category icons is visible.
        if (is_dd) {
            icon_dr_sprite_.GetComponent<Renderer>().enabled = true;
            icon_br_sprite_.GetComponent<Renderer>().enabled = false;
        }
        else {
            icon_dr_sprite_.GetComponent<Renderer>().enabled = false;
            icon_br_sprite_.GetComponent<Renderer>().enabled = true;
        }        

        // For a row that includes the player, personal sprites take the place of the generic
        // position and players sprites.
        if (are_you_in_it) {
            pos_sprite_.GetComponent<Renderer>().enabled = false;
            
            if (is_dd) {
                icon_dr_sprite_.GetComponent<Renderer>().enabled = true;

                your_pos_left_sprite_.GetComponent<Renderer>().enabled = true;
                your_pos_right_sprite_.GetComponent<Renderer>().enabled = true;

                players_sprite_.GetComponent<Renderer>().enabled = false;

                your_icon_dr_sprite_.GetComponent<Renderer>().enabled = true;

                dd_indicator_sprite_.GetComponent<Renderer>().enabled = true;


                // Ordinal suffix from your_position: 1 gives st, 2 gives nd, 3 gives rd, and every
                // other value, such as 4, 12 or -1, gives th.
                if (your_position == 1) {
                    your_st_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else if (your_position == 2) {
                    your_nd_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else if (your_position == 3) {
                    your_rd_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else {
                    your_th_sprite_.GetComponent<Renderer>().enabled = true;
                }

            }
            else {
                icon_br_sprite_.GetComponent<Renderer>().enabled = true;

                boss_your_pos_left_sprite_.GetComponent<Renderer>().enabled = true;
                boss_your_pos_right_sprite_.GetComponent<Renderer>().enabled = true;

                players_sprite_.GetComponent<Renderer>().enabled = false;

                boss_your_icon_br_sprite_.GetComponent<Renderer>().enabled = true;

                boss_indicator_sprite_.GetComponent<Renderer>().enabled = true;

                // Same suffix choice as the is_dd branch, applied to the boss_ sprites.
                if (your_position == 1) {
                    boss_your_st_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else if (your_position == 2) {
                    boss_your_nd_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else if (your_position == 3) {
                    boss_your_rd_sprite_.GetComponent<Renderer>().enabled = true;
                }
                else {
                    boss_your_th_sprite_.GetComponent<Renderer>().enabled = true;
                }
            }
            

            // Example: your_position 7 gives "POS: 7". The check below replaces the text, so -1
            // shows "100+" and never "POS: -1".
            string new_player_position_text = "POS: " + your_position.ToString();

            if (your_position == -1) {
                new_player_position_text = "100+";
            }

            // Boss rows force both personal texts to white. is_dd rows keep whatever colour the
            // text meshes already have.
            if (!is_dd) {
                your_player_position_text_mesh_.GetComponent<tk2dTextMesh>().color = new Color(1.0f, 1.0f, 1.0f);
                your_ranking_text_mesh_.GetComponent<tk2dTextMesh>().color = new Color(1.0f, 1.0f, 1.0f);
            }
            
            // The position and rank texts are enabled only on this path, so rows without the
            // player keep them hidden from the reset above.
            your_player_position_text_mesh_.GetComponent<Renderer>().enabled = true;
            your_player_position_text_mesh_.GetComponent<tk2dTextMesh>().text = new_player_position_text;
            your_player_position_text_mesh_.GetComponent<tk2dTextMesh>().Commit();

            your_ranking_text_mesh_.GetComponent<Renderer>().enabled = true;

            string your_ranking_text = string.Empty;
            // The shown rank comes from the player returned by ServerAPI.GetPlayer(): PlayerRank
            // for is_dd rows, Boss.Rank for the others.
            if (is_dd) {
                your_ranking_text = Framework.Instance.InstanceComponent<ServerAPI>().GetPlayer().PlayerRank.ToString();
            }
            else {
                your_ranking_text = Framework.Instance.InstanceComponent<ServerAPI>().GetPlayer().Boss.Rank.ToString();
            }

            your_ranking_text_mesh_.GetComponent<tk2dTextMesh>().text = your_ranking_text;
            your_ranking_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
            
        }

    }


}
