/*
 * Drives one square button in an item grid for two categories, "power_punch" and "utility". Init
 * stores the key, category, lock and selection flags, hides every child overlay, and shows the
 * category's icon and lock state. It ends with Select or Unselect so the selection sprites match
 * is_selected. Selection later changes through IconPressed, through the "PopUpWindowBuyItem"
 * message (subscribed in Start, removed in OnDestroy), or through the public Select and Unselect.
 * Pressing a power_punch icon also broadcasts "SquareItemSelected" with the key and lock flag.
 */
using UnityEngine;

public class SquareItemButtonPrefab : MonoBehaviour {

    private string key_;
    private string category_;
    private bool is_selected_;
    private bool is_locked_;

    public GameObject popup_window_;


	// Use this for initialization
	void Start () {
        // Subscribed in Start, so a "PopUpWindowBuyItem" broadcast sent before this object's first
        // frame is not received.
        Messenger.AddListener<string>("PopUpWindowBuyItem", SelectCB);
	}

    /// <summary>
    /// Every child is looked up by path with transform.Find, which returns null for a missing path.
    /// Each listed child must therefore exist under these exact names, or the chained GetComponent
    /// throws.
    /// </summary>
    public void Init(string category, string key, bool is_locked, bool is_selected) {
        category_ = category;
        key_ = key;
        is_locked_ = is_locked;
        is_selected_ = is_selected;


        // Start with every overlay hidden, so only the category branches below and Select/Unselect
        // decide what shows.
        transform.Find("LockedSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("BackgroundSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("SelectedSprite").GetComponent<Renderer>().enabled = false;

        transform.Find("Button/IconSprite").gameObject.SetActive(false);

        transform.Find("EquippedButtonSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("NewLabelSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("LockSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("CheckMarkSprite").GetComponent<Renderer>().enabled = false;

        transform.Find("UtilitySelectedSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("UtilityBackgroundSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("UtilityIconSprite").GetComponent<Renderer>().enabled = false;
        transform.Find("UtilityCheckSmallSprite").GetComponent<Renderer>().enabled = false;
        

        if (category == "power_punch") {
            string icon_sprite_name = string.Empty;

            // Key to icon: great_ball_of_fire maps to IconPP03_GreatBallOfFire, aaatatata to
            // IconPP02_Aaatatata, and huge_punch to IconPP01_HugePunch.
            if (key == "great_ball_of_fire") {
                icon_sprite_name = "IconPP03_GreatBallOfFire";
            }
            else if (key == "aaatatata") {
                icon_sprite_name = "IconPP02_Aaatatata";
            }
            else if (key == "huge_punch") {
                icon_sprite_name = "IconPP01_HugePunch";
            }

            // IconSprite and IconSpriteDown are both given the same sprite name.
            transform.Find("Button/IconSprite").GetComponent<tk2dSprite>().spriteId = transform.Find("Button/IconSprite").GetComponent<tk2dSprite>().GetSpriteIdByName(icon_sprite_name);
            transform.Find("Button/IconSpriteDown").GetComponent<tk2dSprite>().spriteId = transform.Find("Button/IconSpriteDown").GetComponent<tk2dSprite>().GetSpriteIdByName(icon_sprite_name);


            // An unlocked power_punch item shows its Button and both icons. A locked one shows
            // LockedSprite and deactivates the Button and both icons.
            if (!is_locked) {
                transform.Find("LockedSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("LockSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("EquippedButtonSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("BackgroundSprite").GetComponent<Renderer>().enabled = true;
                transform.Find("Button").gameObject.SetActive(true);
                transform.Find("Button/IconSprite").gameObject.SetActive(true);
                transform.Find("Button/IconSpriteDown").gameObject.SetActive(true);
            }
            else {
                transform.Find("LockedSprite").GetComponent<Renderer>().enabled = true;
                transform.Find("LockSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("EquippedButtonSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("BackgroundSprite").GetComponent<Renderer>().enabled = true;
                transform.Find("Button").gameObject.SetActive(false);
                transform.Find("Button/IconSprite").gameObject.SetActive(false);
                transform.Find("Button/IconSpriteDown").gameObject.SetActive(false);
            }
        }

        if (category == "utility") {
            // Utility items use IconUti01 whatever their key.
            transform.Find("UtilityIconSprite").GetComponent<tk2dSprite>().spriteId = transform.Find("UtilityIconSprite").GetComponent<tk2dSprite>().GetSpriteIdByName("IconUti01");

            // A locked utility item shows LockSprite and leaves UtilityIconSprite hidden from the
            // reset above.
            if (!is_locked) {
                transform.Find("LockedSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("LockSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("UtilityIconSprite").GetComponent<Renderer>().enabled = true;
            }
            else {
                transform.Find("LockedSprite").GetComponent<Renderer>().enabled = false;
                transform.Find("LockSprite").GetComponent<Renderer>().enabled = true;
            }
        }


        // This runs last because Select and Unselect read category_ and set sprites that the
        // hiding above has just reset.
        if (is_selected) {
            Select();
        }
        else {
            Unselect();
        }
    }

    private void SetIconImage() { 
    
    }

    /// <summary>
    /// Only unselected buttons react, and pressing a selected one does nothing, so deselecting
    /// needs Unselect. An unlocked power_punch broadcasts and then selects. An unlocked utility
    /// selects without a broadcast. A locked power_punch broadcasts with is_locked_ true and still
    /// selects. A locked utility does nothing.
    /// </summary>
    private void IconPressed() {
        if (!is_selected_ && !is_locked_) {
            if (category_ == "power_punch") {
                Messenger.Broadcast<string, bool>("SquareItemSelected", key_, is_locked_);
                
                Select();
            }
            else if (category_ == "utility") {
                Select();
            }
        }
        else if (!is_selected_ && is_locked_ && category_ == "power_punch") {
            Messenger.Broadcast<string, bool>("SquareItemSelected", key_, is_locked_);

            Select();
        }
    }

    /// <summary>
    /// Handles a "PopUpWindowBuyItem" key: only the button with that key selects, and a locked
    /// button ignores it.
    /// </summary>
    private void SelectCB(string key) {
        if (key == key_ && !is_locked_) {
            Select();
        }
    }

    /// <summary>
    /// power_punch children are fetched as MeshRenderer here, so they need that exact component
    /// rather than any Renderer.
    /// </summary>
    public void Select() {
        is_selected_ = true;

        if (category_ == "power_punch") {
            transform.Find("SelectedSprite").GetComponent<MeshRenderer>().enabled = true;
            transform.Find("CheckMarkSprite").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("EquippedButtonSprite").GetComponent<Renderer>().enabled = false;

        } else if (category_ == "utility") {
            transform.Find("UtilitySelectedSprite").GetComponent<Renderer>().enabled = true;
            transform.Find("UtilityCheckSmallSprite").GetComponent<Renderer>().enabled = true;
        }
    }

    /// <summary>
    /// Clears only the selection sprites; the lock and icon state set by Init stay as they are.
    /// </summary>
    public void Unselect() {
        is_selected_ = false;

        if (category_ == "power_punch") {
            transform.Find("SelectedSprite").GetComponent<MeshRenderer>().enabled = false;
            transform.Find("CheckMarkSprite").GetComponent<MeshRenderer>().enabled = false;
        }
        else if (category_ == "utility") {
            transform.Find("UtilitySelectedSprite").GetComponent<Renderer>().enabled = false;
            transform.Find("UtilityCheckSmallSprite").GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Matches the AddListener in Start, so Messenger stops calling SelectCB on a destroyed button.
    /// </summary>
    void OnDestroy() {
        Messenger.RemoveListener<string>("PopUpWindowBuyItem", SelectCB);
    }
}
