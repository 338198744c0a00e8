/*
 * Xunit tests that build each prefab through Scene, drive it as the engine would with Init,
 * messages sent by name, touches and Messenger broadcasts, and check which parts show, the
 * committed texts, positions and sounds. The constructor runs before each test and reloads the
 * scene with player rank 7 and boss rank 12, so each test gets a new Framework.Instance.
 * Messenger's listeners are static and nothing here removes them, so those added in one test
 * remain in later ones.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts share Framework.Instance, Input and the Messenger, as in one Unity scene: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PrefabTests {

    public PrefabTests() {
        Scene.Load(7, 12);
    }

    /// <summary>
    /// Only the renderer's flag is read, not activeSelf, so a part switched off with SetActive
    /// still counts as shown; such parts are checked by activeSelf instead.
    /// </summary>
    static bool Shows(GameObject part) {
        return part.GetComponent<Renderer>().enabled;
    }

    /// <summary>
    /// The part is a path under the button's root, such as "Button/IconSprite"; a name not there
    /// makes Find return null and this throw.
    /// </summary>
    static bool Shows(SquareItemButtonPrefab button, string part) {
        return button.transform.Find(part).GetComponent<Renderer>().enabled;
    }

    // The global standings row: DD or boss, in the ranking or not, "100+".

    [Fact]
    public void StandingsRowOfDdRankingYouAreFirstIn() {
        GlobalStandingsRowPrefab row = Scene.StandingsRow();
        // A DD row takes your rank from the player record, so "7" from the constructor's
        // Scene.Load.
        row.Init(true, "DAILY DUEL", 500, true, 0, 1);

        Assert.Equal("DAILY DUEL", row.ranking_text_mesh_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.Equal("----", row.players_text_mesh_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.Equal("POS: 1", row.your_player_position_text_mesh_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.Equal("7", row.your_ranking_text_mesh_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.True(Shows(row.icon_dr_sprite_) && Shows(row.your_st_sprite_) && Shows(row.dd_indicator_sprite_));
        Assert.False(Shows(row.icon_br_sprite_) || Shows(row.your_th_sprite_) || Shows(row.boss_your_st_sprite_) || Shows(row.pos_sprite_));
    }

    [Fact]
    public void StandingsRowOfBossRankingPast100IsWhiteWithBossRank() {
        GlobalStandingsRowPrefab row = Scene.StandingsRow();
        // Position -1 shows as "100+" and a boss row takes the boss rank, 12; Color equality
        // compares all four fields, alpha 1 on both sides.
        row.Init(false, "BOSS RUSH", 500, true, 0, -1);

        tk2dTextMesh position = row.your_player_position_text_mesh_.GetComponent<tk2dTextMesh>();
        tk2dTextMesh ranking = row.your_ranking_text_mesh_.GetComponent<tk2dTextMesh>();
        Assert.Equal("100+", position.committed_text_);
        Assert.Equal("12", ranking.committed_text_);
        Assert.Equal(new Color(1.0f, 1.0f, 1.0f), position.color);
        Assert.Equal(new Color(1.0f, 1.0f, 1.0f), ranking.color);
        Assert.True(Shows(row.icon_br_sprite_) && Shows(row.boss_your_th_sprite_) && Shows(row.boss_indicator_sprite_));
        Assert.False(Shows(row.icon_dr_sprite_) || Shows(row.your_th_sprite_) || Shows(row.dd_indicator_sprite_));
    }

    [Fact]
    public void StandingsRowOfRankingYouAreNotInHidesYourPosition() {
        GlobalStandingsRowPrefab row = Scene.StandingsRow();
        row.Init(true, "WEEKLY DUEL", 500, false, 0, 0);

        Assert.True(Shows(row.pos_sprite_) && Shows(row.players_sprite_) && Shows(row.icon_dr_sprite_));
        Assert.False(Shows(row.your_player_position_text_mesh_) || Shows(row.your_ranking_text_mesh_) || Shows(row.your_th_sprite_));
    }

    // The ranked diagram row.

    [Fact]
    public void RankedDiagramRowSizesBarAndPlacesQuantity() {
        RankedDiagramRowPrefab row = Scene.Prefab<RankedDiagramRowPrefab>("RankedDiagramRow");
        row.Init("3", 42);

        Assert.Equal(new Vector2(185.0f, 40.0f), row.sliced_sprite_.GetComponent<tk2dSlicedSprite>().dimensions);
        Assert.Equal("3's", row.pos_text_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.Equal("42", row.quantity_text_.GetComponent<tk2dTextMesh>().committed_text_);
        Assert.Equal(180.0f, row.quantity_text_.transform.position.x);
    }

    // The scroll view: layout, then drags, their clamping and touches outside.

    [Theory]
    [InlineData("left", 132.5f)]
    [InlineData("center", 240.0f)]
    [InlineData("right", 347.5f)]
    public void ScrollviewLaysRowsOutOneUnderAnother(string align, float x) {
        // Expected x: 40 + 185 / 2 = 132.5 on the left, 240 in the middle of 40 to 440, and 440 -
        // 92.5 = 347.5 on the right; y 280 is 300 less half a 40 high row, and the third row is
        // two 45 steps lower, 190.
        Scrollview view = Scene.RankedDiagramView(align, 3);

        Assert.Equal(3, view.transform.childCount);
        Assert.Equal(new Vector3(x, 280.0f, -1.0f), view.transform.GetChild(0).position);
        Assert.Equal(new Vector3(x, 190.0f, -1.0f), view.transform.GetChild(2).position);
    }

    [Fact]
    public void VerticalScrollviewFollowsDragWithItsRows() {
        Scrollview view = Scene.RankedDiagramView("left", 8);
        // Screen (480, 580) is layout (240, 290) at scale 2, inside the view's x 40 to 440 and y
        // 100 to 300; the view moves up 100, and its first row with it, from 280 to 380.
        Scene.Drag(view, 480.0f, 580.0f, 100.0f);

        Assert.Equal(new Vector3(40.0f, 400.0f, 0.0f), view.transform.position);
        Assert.Equal(380.0f, view.transform.GetChild(0).position.y);

        // Layout (240, 110) is still inside the view, so the drag of -50 takes it from 400 to 350.
        Scene.Drag(view, 480.0f, 220.0f, -50.0f);
        Assert.Equal(350.0f, view.transform.position.y);
    }

    [Fact]
    public void VerticalScrollviewStopsAtBottomAndTopAndIgnoresTouchOutside() {
        Scrollview view = Scene.RankedDiagramView("left", 8);

        // 500 up stops at 460 and 500 down from there stops at the starting 300; the last touch,
        // layout (20, 290), is left of the view and moves nothing.
        Scene.Drag(view, 480.0f, 580.0f, 500.0f);
        Assert.Equal(460.0f, view.transform.position.y);
        Scene.Drag(view, 480.0f, 580.0f, -500.0f);
        Assert.Equal(300.0f, view.transform.position.y);
        Scene.Drag(view, 40.0f, 580.0f, 100.0f);
        Assert.Equal(300.0f, view.transform.position.y);
    }

    [Fact]
    public void HorizontalScrollviewMovesOnlyWhileOverhangingTheScreen() {
        // No Reset and no rows: the 600 wide view spans x -60 to 540 over the 0 to 480 screen; the
        // first 40 takes it to -20, and a second would put its left edge at +20, so it stays.
        Scrollview view = Scene.ScrollView("horizontal", new Vector3(-60.0f, 300.0f, 0.0f), "left");
        view.Init(600.0f, 100.0f);
        view.gameObject.SendMessage("Start");

        Scene.Drag(view, 480.0f, 580.0f, 40.0f);
        Assert.Equal(-20.0f, view.transform.position.x);
        Scene.Drag(view, 480.0f, 580.0f, 40.0f);
        Assert.Equal(-20.0f, view.transform.position.x);
    }

    // The slot notification and the audio manager's unknown clip.

    [Fact]
    public void SlotNotificationPlaysNumberedSoundAtItsParent() {
        SlotNotificationContainer slot = Scene.SlotNotification();
        slot.SetSoundNumber(2);
        // Number 2 picks "16_Combo Hit MIssile 2v" of the three clips Scene.Load gives; the sound
        // object is found under the container's parent, the slot machine, at its position (240,
        // 160, 0).
        slot.PlaySound();

        AudioSource source = slot.transform.parent.Find("16_Combo Hit MIssile 2v").GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal("16_Combo Hit MIssile 2v", source.clip.name);
        Assert.Equal(new Vector3(240.0f, 160.0f, 0.0f), source.transform.position);
        Assert.Equal((1.0f, 1.0f, false), (source.volume, source.pitch, source.loop));
    }

    [Fact]
    public void SlotNotificationWithUnknownSoundPlaysNothing() {
        SlotNotificationContainer slot = Scene.SlotNotification();
        slot.SetSoundNumber(9);
        // Only clips 1 to 3 exist, so no sound object is added and the slot machine keeps just the
        // container as its child.
        slot.PlaySound();

        Assert.Equal(1, slot.transform.parent.childCount);
    }

    // The square item button shown, pressed and bought.

    static SquareItemButtonPrefab Button(string category, string key, bool is_locked, bool is_selected) {
        SquareItemButtonPrefab button = Scene.SquareItemButton();
        button.gameObject.SendMessage("Start");
        button.Init(category, key, is_locked, is_selected);
        return button;
    }

    static List<string> HearSquareItemSelected() {
        List<string> heard = new List<string>();
        // Each call adds a new listener with its own list; none is removed, so only the list
        // returned to the calling test is checked.
        Messenger.AddListener<string, bool>("SquareItemSelected", (key, locked) => heard.Add(key + " " + locked));
        return heard;
    }

    [Theory]
    [InlineData("great_ball_of_fire", "IconPP03_GreatBallOfFire")]
    [InlineData("aaatatata", "IconPP02_Aaatatata")]
    [InlineData("huge_punch", "IconPP01_HugePunch")]
    public void UnlockedPowerPunchButtonShowsItsIcon(string key, string sprite_name) {
        // Scene gives each icon sprite the four icon names in order, so spriteId is an index into
        // them: huge_punch 0, aaatatata 1, great_ball_of_fire 2.
        SquareItemButtonPrefab button = Button("power_punch", key, false, true);

        tk2dSprite icon = button.transform.Find("Button/IconSprite").GetComponent<tk2dSprite>();
        Assert.True(icon.gameObject.activeSelf);
        Assert.Equal(sprite_name, icon.sprite_names_[icon.spriteId]);
        Assert.True(Shows(button, "BackgroundSprite") && Shows(button, "SelectedSprite"));
        Assert.False(Shows(button, "LockedSprite"));
    }

    [Fact]
    public void LockedPowerPunchAndUtilityButtonsShowTheirLocks() {
        SquareItemButtonPrefab power_punch = Button("power_punch", "aaatatata", true, false);
        SquareItemButtonPrefab locked_utility = Button("utility", "shield", true, false);
        SquareItemButtonPrefab utility = Button("utility", "shield", false, false);

        Assert.True(Shows(power_punch, "LockedSprite"));
        // A locked power punch deactivates its Button child, which Shows would not see, so
        // activeSelf is read.
        Assert.False(power_punch.transform.Find("Button").gameObject.activeSelf || Shows(power_punch, "SelectedSprite"));
        Assert.True(Shows(locked_utility, "LockSprite"));
        Assert.False(Shows(locked_utility, "UtilityIconSprite"));
        tk2dSprite icon = utility.transform.Find("UtilityIconSprite").GetComponent<tk2dSprite>();
        Assert.True(Shows(utility, "UtilityIconSprite") && !Shows(utility, "LockSprite"));
        Assert.Equal("IconUti01", icon.sprite_names_[icon.spriteId]);
    }

    [Fact]
    public void PressingAndBuyingSelectUnlockedPowerPunch() {
        List<string> heard = HearSquareItemSelected();
        SquareItemButtonPrefab pressed = Button("power_punch", "aaatatata", false, false);
        SquareItemButtonPrefab bought = Button("power_punch", "huge_punch", false, false);

        // Pressing the unlocked, unselected button raises SquareItemSelected(aaatatata, False);
        // the buy broadcast selects huge_punch without raising it, so one entry is heard.
        pressed.gameObject.SendMessage("IconPressed");
        Messenger.Broadcast<string>("PopUpWindowBuyItem", "huge_punch");

        Assert.Equal(new[] { "aaatatata False" }, heard);
        Assert.True(Shows(pressed, "SelectedSprite") && Shows(bought, "SelectedSprite"));
    }

    [Fact]
    public void LockedSelectedAndDestroyedButtons() {
        List<string> heard = HearSquareItemSelected();
        SquareItemButtonPrefab locked = Button("power_punch", "great_ball_of_fire", true, false);
        SquareItemButtonPrefab selected = Button("power_punch", "aaatatata", false, true);
        SquareItemButtonPrefab destroyed = Button("power_punch", "huge_punch", false, false);

        // Buying leaves the locked button unselected; pressing it raises the event with True and
        // selects it, while pressing the already selected one raises nothing.
        Messenger.Broadcast<string>("PopUpWindowBuyItem", "great_ball_of_fire");
        Assert.False(Shows(locked, "SelectedSprite"));
        locked.gameObject.SendMessage("IconPressed");
        selected.gameObject.SendMessage("IconPressed");
        Assert.Equal(new[] { "great_ball_of_fire True" }, heard);
        Assert.True(Shows(locked, "SelectedSprite"));

        // After OnDestroy the button no longer shows SelectedSprite when its key is bought.
        destroyed.gameObject.SendMessage("OnDestroy");
        Messenger.Broadcast<string>("PopUpWindowBuyItem", "huge_punch");
        Assert.False(Shows(destroyed, "SelectedSprite"));
    }
}
