// The example: Unity's part (the scene, the prefabs, the engine's messages, touches and frames) around the game's scripts,
// running what each of them does and printing what a player would see.
using System;
using UnityEngine;

// Load must run first: it sets the 960 x 640 screen, fills the player record the rows read and
// sends Awake, which sets the Framework.Instance that the next line and the scripts use.
Scene.Load(7, 12);
// The scale is the smaller of 960 / 480 and 640 / 320, so 2: one layout unit is two screen pixels.
Console.WriteLine("The server's player: rank 7, boss rank 12; screen 960 x 640, camera scale " + Framework.Instance.graphics_manager().camera_scale());

Console.WriteLine("\nGlobal standings rows");
// The tests expect a DD row to show the player's rank 7 and a boss row the boss rank 12; position
// -1 shows as "100+".
Standings(true, "DAILY DUEL", true, 1);
Standings(false, "BOSS RUSH", true, 3);
Standings(true, "WEEKLY DUEL", true, -1);
// Not in the ranking, so the tests expect your position and rank texts to be hidden.
Standings(false, "BOSS RUSH II", false, 0);

Console.WriteLine("\nRanked diagram rows");
foreach ((string pos, int quantity) in new[] { ("1", 240), ("2", 75) }) {
    RankedDiagramRowPrefab row = Scene.Prefab<RankedDiagramRowPrefab>("RankedDiagramRow");
    row.Init(pos, quantity);
    Console.WriteLine("Init(\"" + pos + "\", " + quantity + "): " + Scene.Shown(row.gameObject) + "; quantity at " + row.quantity_text_.transform.position);
}

Console.WriteLine("\nScroll views at (40, 300), 400 x 200, with eight 185 x 40 rows 5 apart");
// Kept after the loop, so the drags below act on the last, right aligned view.
Scrollview view = null;
foreach (string align in new[] { "left", "center", "right" }) {
    view = Scene.RankedDiagramView(align, 8);
    string rows = "";
    for (int i = 0; i < view.transform.childCount; i++) {
        // The tests expect x 132.5, 240 and 347.5 for left, center and right (40 + 185 / 2, the
        // middle of 40 to 440, 440 - 92.5), and y 280 for the first row with each next one 45
        // lower.
        rows += " " + view.transform.GetChild(i).position;
    }
    Console.WriteLine(align + " aligned, rows at" + rows);
}

// At scale 2 screen pixels halve into layout units; the view spans x 40 to 440 and y 100 to 300,
// so layout (240, 290) is inside.
Console.WriteLine("\nDrags on the right aligned view (touches at screen pixel (480, 580), layout (240, 290), inside it)");
Drag(view, 480.0f, 580.0f, 100.0f, "up 100");
Drag(view, 480.0f, 220.0f, -50.0f, "down 50, touching the lower part of the view at screen pixel (480, 220), layout (240, 110)");
Drag(view, 480.0f, 580.0f, 50.0f, "up 50");
// The tests expect the view's y to stop at 460 going up and at its starting 300 going down.
Drag(view, 480.0f, 580.0f, 100.0f, "up 100 more, past the end");
// The first row sits at 280 and the eighth 7 x 45 lower, at -35, while the view is at 300; the
// rows move with the view, so at 460 this one is at 125.
Console.WriteLine("the last row is now at " + view.transform.GetChild(7).position);
Drag(view, 480.0f, 580.0f, -300.0f, "down 300, past the top");
// Layout x 20 is left of the view's x 40, so the tests expect no move.
Drag(view, 40.0f, 580.0f, 100.0f, "up 100, touching outside the view at screen pixel (40, 580), layout (20, 290)");
// No rows are added; the view spans layout x -60 to 540, past both sides of the 0 to 480 screen.
Scrollview wide = Scene.ScrollView("horizontal", new Vector3(-60.0f, 300.0f, 0.0f), "left");
wide.Init(600.0f, 100.0f);
wide.gameObject.SendMessage("Start");
Console.WriteLine("A horizontal view at (-60, 300), 600 x 100, overhanging the 480 wide screen:");
Drag(wide, 480.0f, 580.0f, 40.0f, "right 40");
// The tests expect x -20 after the first drag and still -20 after this one, which would have put
// the left edge at +20.
Drag(wide, 480.0f, 580.0f, 40.0f, "right 40 more, its left edge would show");

Console.WriteLine("\nSlot notification");
SlotNotificationContainer slot = Scene.SlotNotification();
for (int n = 1; n <= 2; n++) {
    slot.SetSoundNumber(n);
    slot.PlaySound();
    Transform slot_machine = slot.transform.parent;
    // Each PlaySound adds one sound object under the slot machine after the container, so the last
    // child is the newest: index 1, then 2.
    AudioSource source = slot_machine.GetChild(slot_machine.childCount - 1).GetComponent<AudioSource>();
    Console.WriteLine("SetSoundNumber(" + n + "), PlaySound(): playing " + source.isPlaying + " \"" + source.clip.name + "\" at " + source.transform.position + " under " + slot_machine.gameObject.name + ", volume " + source.volume + ", pitch " + source.pitch + ", loop " + source.loop);
}

Console.WriteLine("\nSquare item buttons");
// Added before any button exists and never removed, so it prints every SquareItemSelected raised
// below.
Messenger.AddListener<string, bool>("SquareItemSelected", (key, locked) => Console.WriteLine("   the shop hears SquareItemSelected(" + key + ", " + locked + ")"));
SquareItemButtonPrefab great_ball = Button("power_punch", "great_ball_of_fire", false, false);
SquareItemButtonPrefab aaatatata = Button("power_punch", "aaatatata", false, false);
SquareItemButtonPrefab huge_punch = Button("power_punch", "huge_punch", false, true);
SquareItemButtonPrefab great_ball_locked = Button("power_punch", "great_ball_of_fire", true, false);
Button("utility", "shield", true, false);
SquareItemButtonPrefab shield = Button("utility", "shield", false, false);

Console.WriteLine("\nPressing and buying");
Console.WriteLine("The buy popup broadcasts PopUpWindowBuyItem(great_ball_of_fire):");
// The tests expect unlocked buttons with this key to show SelectedSprite afterwards, the locked
// one not, and no SquareItemSelected to be raised.
Messenger.Broadcast<string>("PopUpWindowBuyItem", "great_ball_of_fire");
Print("unlocked", great_ball);
Print("locked", great_ball_locked);
// The tests expect pressing an already selected button to raise nothing.
Press("unlocked great_ball_of_fire, already selected", great_ball);
// The tests expect a locked button to raise SquareItemSelected with True and then show
// SelectedSprite.
Press("locked great_ball_of_fire", great_ball_locked);
Press("unlocked aaatatata", aaatatata);
Press("huge_punch, already selected", huge_punch);
// Sent by hand, as the stub engine never sends it; the tests expect the button to stay unselected
// by the broadcast that follows.
shield.gameObject.SendMessage("OnDestroy");
Console.WriteLine("The unlocked utility button is destroyed; the buy popup broadcasts PopUpWindowBuyItem(shield):");
Messenger.Broadcast<string>("PopUpWindowBuyItem", "shield");
Print("destroyed", shield);

void Standings(bool is_dd, string ranking_name, bool are_you_in_it, int your_position) {
    GlobalStandingsRowPrefab row = Scene.StandingsRow();
    row.Init(is_dd, ranking_name, 500, are_you_in_it, 0, your_position);
    Console.WriteLine("Init(" + is_dd + ", \"" + ranking_name + "\", 500, " + are_you_in_it + ", 0, " + your_position + "): " + Scene.Shown(row.gameObject));
}

void Drag(Scrollview scrollview, float screen_x, float screen_y, float delta, string what) {
    Scene.Drag(scrollview, screen_x, screen_y, delta);
    Console.WriteLine("drag " + what + ": view at " + scrollview.transform.position);
}

SquareItemButtonPrefab Button(string category, string key, bool is_locked, bool is_selected) {
    SquareItemButtonPrefab button = Scene.SquareItemButton();
    button.gameObject.SendMessage("Start");
    button.Init(category, key, is_locked, is_selected);
    Print("Init(\"" + category + "\", \"" + key + "\", " + is_locked + ", " + is_selected + ")", button);
    return button;
}

void Press(string what, SquareItemButtonPrefab button) {
    Console.WriteLine("Pressing " + what + ":");
    button.gameObject.SendMessage("IconPressed");
    Print("then", button);
}

void Print(string what, SquareItemButtonPrefab button) {
    Console.WriteLine("   " + what + ": " + Scene.Shown(button.gameObject));
}
