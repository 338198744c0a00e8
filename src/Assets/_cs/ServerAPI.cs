using UnityEngine;

// The game's link to its server: it holds the player record the server sent, which the server's answer fills.
public class ServerAPI : MonoBehaviour {

    private Player player_ = new Player();

    /// <summary>
    /// Gives the one held record, not a copy, so rank changes made through it stick.
    /// </summary>
    public Player GetPlayer() {
        return player_;
    }
}

public class Player {
    public int PlayerRank;
    public PlayerBoss Boss = new PlayerBoss();
}

public class PlayerBoss {
    public int Rank;
}
