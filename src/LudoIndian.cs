/// <summary>
/// LudoClassic with eight safe spaces, each start space and the space eight further on, where
/// nothing is captured and pieces of different colours may share; and its own popups.
/// </summary>
public class LudoIndian : LudoClassic {

    protected override void PrepareGame() {
        base.PrepareGame();
        allInBasePopup = 2;
        goOutPopup = 5;
        for (int c = 0; c < 4; c++)
            ways[c][0].isSafe = ways[c][8].isSafe = true;
    }
}
