// The host's part of the example, which Unity would do: the scene's framework object and the prefabs as their assets hold them.
// The tests build their scenes with it too.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each call builds new objects; nothing is reused between calls.
/// </summary>
public static class Scene {

    static readonly string[] icon_names_ = { "IconPP01_HugePunch", "IconPP02_Aaatatata", "IconPP03_GreatBallOfFire", "IconUti01" };

    // The framework object on a 960 x 640 screen, its ServerAPI filled as the game's server would answer, woken.
    public static void Load(int player_rank, int boss_rank) {
        Screen.width = 960;
        Screen.height = 640;
        GameObject framework = new GameObject("Framework");
        framework.AddComponent<Framework>();
        framework.AddComponent<GraphicsManager>();
        // The clips run from "16_Combo Hit MIssile 1v" to "3v"; a sound number outside 1 to 3
        // finds no clip.
        framework.AddComponent<AudioManager>().clips_ = Enumerable.Range(1, 3).Select(n => new AudioClip { name = "16_Combo Hit MIssile " + n + "v" }).ToArray();
        Player player = framework.AddComponent<ServerAPI>().GetPlayer();
        player.PlayerRank = player_rank;
        player.Boss.Rank = boss_rank;
        // Sent last, because this stub's AddComponent calls no Awake and Framework.Instance is set
        // only there; a later Load replaces Instance.
        framework.SendMessage("Awake");
    }

    // A prefab whose script links its parts by GameObject fields: a child for each field, named after it.
    public static T Prefab<T>(string name) where T : MonoBehaviour, new() {
        GameObject root = new GameObject(name);
        T script = root.AddComponent<T>();
        // Only public GameObject fields get parts, and Part picks each part's drawn component from
        // the field's name.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
            field.SetValue(script, Part(root, field.Name));
        }
        return script;
    }

    // A global standings row; its DD indicator is off until Init shows it.
    public static GlobalStandingsRowPrefab StandingsRow() {
        GlobalStandingsRowPrefab row = Prefab<GlobalStandingsRowPrefab>("GlobalStandingsRow");
        row.dd_indicator_sprite_.GetComponent<Renderer>().enabled = false;
        return row;
    }

    // A ranked diagram row with the size its prefab gives a scroll view.
    public static RankedDiagramRowPrefab Row(string align) {
        RankedDiagramRowPrefab row = Prefab<RankedDiagramRowPrefab>("RankedDiagramRow");
        // This is the size a scroll view reads; Prefab alone adds no ObjectSizeCheat.
        ObjectSizeCheat size = row.gameObject.AddComponent<ObjectSizeCheat>();
        size.width = 185.0f;
        size.height = 40.0f;
        size.align = align;
        return row;
    }

    // A scroll view whose top left corner is at the position, listing ranked diagram rows.
    public static Scrollview ScrollView(string orientation, Vector3 position, string align) {
        GameObject view = new GameObject("Scrollview");
        view.transform.position = position;
        Scrollview script = view.AddComponent<Scrollview>();
        script.orientation_ = orientation;
        script.vertical_row_space_ = 5.0f;
        // The row prefab is a separate object, not a child of the view.
        script.row_prefab_ = Row(align).gameObject;
        return script;
    }

    // A vertical view at (40, 300), 400 x 200, filled with ranked diagram rows 5 apart, as a screen would fill it.
    public static Scrollview RankedDiagramView(string align, int rows) {
        Scrollview view = ScrollView("vertical", new Vector3(40.0f, 300.0f, 0.0f), align);
        view.Init(400.0f, 200.0f);
        view.gameObject.SendMessage("Start");
        view.Reset();
        // Quantities are 10 × i, from 10 for row "1" up to 80 for row "8".
        for (int i = 1; i <= rows; i++) {
            RankedDiagramRowPrefab row = Row(align);
            row.Init(i.ToString(), 10 * i);
            view.AddItem(row.gameObject);
        }
        return view;
    }

    // The slot notification, in the middle of the slot machine it belongs to.
    public static SlotNotificationContainer SlotNotification() {
        GameObject slot_machine = new GameObject("SlotMachine");
        slot_machine.transform.position = new Vector3(240.0f, 160.0f, 0.0f);
        GameObject container = new GameObject("SlotNotificationContainer");
        container.transform.parent = slot_machine.transform;
        return container.AddComponent<SlotNotificationContainer>();
    }

    public static SquareItemButtonPrefab SquareItemButton() {
        GameObject root = new GameObject("SquareItemButton");
        // None of these names holds "text" or "sliced", so each part gets a plain tk2dSprite.
        foreach (string name in new[] { "LockedSprite", "BackgroundSprite", "SelectedSprite", "EquippedButtonSprite", "NewLabelSprite", "LockSprite", "CheckMarkSprite", "UtilitySelectedSprite", "UtilityBackgroundSprite", "UtilityIconSprite", "UtilityCheckSmallSprite" }) {
            Part(root, name);
        }
        GameObject button = new GameObject("Button");
        button.transform.parent = root.transform;
        Part(button, "IconSprite");
        Part(button, "IconSpriteDown");
        foreach (string icon in new[] { "Button/IconSprite", "Button/IconSpriteDown", "UtilityIconSprite" }) {
            // Each icon sprite gets the names in icon_names_ order, so ids run from 0 for
            // IconPP01_HugePunch to 3 for IconUti01.
            root.transform.Find(icon).GetComponent<tk2dSprite>().sprite_names_.AddRange(icon_names_);
        }
        // The pressed icon shows only while the button is held down.
        root.transform.Find("Button/IconSpriteDown").GetComponent<Renderer>().enabled = false;
        return root.AddComponent<SquareItemButtonPrefab>();
    }

    // A drawn part: a text mesh, a sliced sprite or a sprite, by its name.
    static GameObject Part(GameObject parent, string name) {
        GameObject part = new GameObject(name);
        part.transform.parent = parent.transform;
        // Every part has a renderer, so Shown and the tests' Shows can read enabled without
        // meeting null.
        part.AddComponent<MeshRenderer>();
        // Contains is case-sensitive: a name holding "Text" would get a sprite instead.
        if (name.Contains("text")) {
            // Text starts black, so any other colour, such as the white of a row past 100, was set
            // by the script.
            part.AddComponent<tk2dTextMesh>().color = new Color(0.0f, 0.0f, 0.0f);
        }
        else if (name.Contains("sliced")) {
            part.AddComponent<tk2dSlicedSprite>();
        }
        else {
            part.AddComponent<tk2dSprite>();
        }
        return part;
    }

    // A frame with one finger moving by the delta along the view, at a point of the screen in pixels, then a frame with the finger lifted.
    public static void Drag(Scrollview view, float screen_x, float screen_y, float delta) {
        Vector2 delta_position = view.orientation_ == "vertical" ? new Vector2(0.0f, delta) : new Vector2(delta, 0.0f);
        // The position is in screen pixels, not layout units: at scale 2, (480, 580) is layout
        // (240, 290).
        Input.touches = new[] { new Touch { position = new Vector2(screen_x, screen_y), deltaPosition = delta_position, phase = TouchPhase.Moved } };
        view.gameObject.SendMessage("Update");
        // Touches are emptied so that no later Update, in this drag or another, sees a stale
        // finger.
        Input.touches = new Touch[0];
        view.gameObject.SendMessage("Update");
    }

    // What a player sees of a prefab: each active part whose renderer is on, with its committed text and colour, its sprite or its size.
    public static string Shown(GameObject root) {
        List<string> shown = new List<string>();
        AddShown(root.transform, shown);
        return string.Join(", ", shown);
    }

    static void AddShown(Transform transform, List<string> shown) {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject part = transform.GetChild(i).gameObject;
            // An inactive part hides its whole subtree; a disabled renderer hides only its own
            // part, and its children are still visited.
            if (!part.activeSelf) {
                continue;
            }
            Renderer renderer = part.GetComponent<Renderer>();
            if (renderer != null && renderer.enabled) {
                string seen = part.name;
                tk2dTextMesh text = part.GetComponent<tk2dTextMesh>();
                tk2dSprite sprite = part.GetComponent<tk2dSprite>();
                tk2dSlicedSprite sliced = part.GetComponent<tk2dSlicedSprite>();
                if (text != null) {
                    seen += " \"" + text.committed_text_ + "\" " + text.color;
                }
                // An id of -1 from an unknown name, or one past the list, adds no sprite name.
                if (sprite != null && sprite.spriteId >= 0 && sprite.spriteId < sprite.sprite_names_.Count) {
                    seen += " " + sprite.sprite_names_[sprite.spriteId];
                }
                if (sliced != null) {
                    seen += " " + sliced.dimensions;
                }
                shown.Add(seen);
            }
            AddShown(part.transform, shown);
        }
    }
}
