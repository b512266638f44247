// Writes the language pack that Splash loads, src/Resources/gameTexts.bytes, from the table below,
// in the binary format that LanguagePack reads: big-endian counts, the IDs in UTF-8, then each
// language's texts as 16-bit characters. One language, index 0, English.
// Run from the repository root: dotnet run --project tools [output path]
using System.Text;

var texts = new (string id, string text)[]
{
    ("TID_PLAYER_0", "Blue"),
    ("TID_PLAYER_1", "Red"),
    ("TID_PLAYER_2", "Green"),
    ("TID_PLAYER_3", "Yellow"),
    ("TID_WINNER1", " wins!"),
    ("TID_WINNER2", " finishes second!"),
    ("TID_WINNER3", " finishes third!"),
    ("TID_WINNER4", " finishes fourth!"),
    ("TID_POPUP_0", "Roll a 6 to bring a piece out."),
    ("TID_POPUP_1", "Roll a 6 to bring a piece out."),
    ("TID_POPUP_2", "Roll a 6 to bring a piece out."),
    ("TID_POPUP_3", "Roll a 5 to bring a piece out."),
    ("TID_POPUP_4", "A 6! You may bring a piece out."),
    ("TID_POPUP_5", "A 6! You may bring a piece out."),
    ("TID_POPUP_6", "A 6! Bring a piece out."),
    ("TID_POPUP_7", "A 5! Bring a piece out."),
    ("TID_POPUP_8", "No piece can come out."),
    ("TID_POPUP_10", "No moves."),
    ("TID_POPUP_11", "All pieces are out: a 6 counts as 7."),
    ("TID_POPUP_12", "A six! Roll again."),
    ("TID_POPUP_13", "Double six! Roll again."),
    ("TID_POPUP_16", "Three sixes! The last piece moved goes home."),
    ("TID_POPUP_17", "Captured!"),
    ("TID_POPUP_18", "Capture bonus: 20 squares."),
    ("TID_POPUP_19", "Blockade!"),
    ("TID_POPUP_21", "A 6 must open a blockade."),
    ("TID_POPUP_22", "A piece is home!"),
    ("TID_POPUP_23", "Safe square."),
    ("TID_POPUP_24", "Safe square: no capture here."),
    ("TID_POPUP_25", "A piece reached the goal!"),
    ("TID_POPUP_26", "Goal bonus: 10 squares."),
    ("TID_POPUP_27", "'s turn"),
    ("TID_POPUP_28", "Capture! Roll again."),
    ("TID_POPUP_29", "A piece is home! Roll again."),
    ("TID_POPUP_30", "Capture and a piece home! Roll again."),
    ("TID_POPUP_31", "A six and a capture! Roll again."),
    ("TID_POPUP_32", "A six and a piece home! Roll again."),
    ("TID_POPUP_33", "A six, a capture and a piece home! Roll again."),
    ("TID_POPUP_34", "Double six and a capture! Roll again."),
    ("TID_POPUP_35", "Double six and a piece home! Roll again."),
    ("TID_POPUP_36", "Double six, a capture and a piece home! Roll again."),
    ("TID_LUDOCLASSIC", "Ludo Classic"),
    ("TID_LUDOINDIAN", "Ludo Indian"),
    ("TID_PARCHEESISPANISH", "Parcheesi Spanish"),
    ("TID_SORRYGERMAN", "Sorry German"),
    ("TID_SETUP_SHORTGAME", "Short game"),
    ("TID_SETUP_LONGGAME", "Long game"),
    ("TID_SETUP_SHORTGAME_TOOLTIP", "The game ends when the first player has every piece home."),
    ("TID_SETUP_LONGGAME_TOOLTIP", "The game goes on until every player but one has every piece home."),
    ("TID_SETUP_DICE_ONE", "One die"),
    ("TID_SETUP_DICE_TWO", "Two dice"),
    ("TID_SETUP_DICE_ONE_TOOLTIP", "Roll one die a turn."),
    ("TID_SETUP_DICE_TWO_TOOLTIP", "Roll two dice a turn and move each on its own."),
    ("TID_SETUP_CAPTURE_BONUSROLL", "Capture bonus roll"),
    ("TID_SETUP_CAPTURE_BONUSROLL_TOOLTIP", "A capture gives another roll."),
    ("TID_SETUP_FINISH_BONUSROLL", "Finish bonus roll"),
    ("TID_SETUP_FINISH_BONUSROLL_TOOLTIP", "A piece reaching home gives another roll."),
    ("TID_SETUP_CAPTURE_BONUSMOVE", "Capture bonus move"),
    ("TID_SETUP_CAPTURE_BONUSMOVE_TOOLTIP", "A capture lets the capturing piece move 20 more squares."),
    ("TID_SETUP_FINISH_BONUSMOVE", "Finish bonus move"),
    ("TID_SETUP_FINISH_BONUSMOVE_TOOLTIP", "A piece reaching the goal gives a move of 10 squares."),
    ("TID_SETUP_HUMAN", "Human"),
    ("TID_SETUP_CPU", "Computer"),
    ("TID_SETUP_ON", "On"),
    ("TID_SETUP_OFF", "Off"),
    ("TID_TOMENU_TEXT", "Leave the game for the menu?"),
    ("TID_RESTART_TEXT", "Start the game again?"),
    ("TID_EXIT_TEXT", "Quit?"),
    ("TID_LOADING", "Loading..."),
};

string output = args.Length > 0 ? args[0] : Path.Combine("src", "Resources", "gameTexts.bytes");
using var stream = new MemoryStream();

void Int(int value) => stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });

void Chars(string s)
{
    Int(s.Length);
    foreach (char c in s)
    {
        stream.WriteByte((byte)(c >> 8));
        stream.WriteByte((byte)c);
    }
}

Int(texts.Length);
foreach (var (id, _) in texts)
{
    byte[] bytes = Encoding.UTF8.GetBytes(id);
    Int(0);
    Int(bytes.Length);
    stream.Write(bytes);
    Int(0);
}
Int(1);
Chars("English");
foreach (var (_, text) in texts)
    Chars(text);
Int(0);

Directory.CreateDirectory(Path.GetDirectoryName(output));
File.WriteAllBytes(output, stream.ToArray());
Console.WriteLine($"{texts.Length} texts written to {output}");
