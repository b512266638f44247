/*
 * Abstract base for a four-player board game. It holds static settings shared with other scenes,
 * plus per-player arrays of pieces, bases, end spaces and dice that the subclass fills in
 * PrepareGame. The turn runs Start → NextPlayer → Roll, and the Dice component then reports values
 * through SetRolls. ResolveRolls offers the die at checkingRoll, and a Move is made either by a
 * human or by MakeMove. AfterMove either goes on to the next die or gives up the turn.
 * CheckGameOver ranks players into scoreboard, which ShowWinner and the HUD read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public static int numDice = 1;
	public static int toMoveOut;
	/// <summary>
	/// Per-player arrays are indexed by player number 0 to 3.
	/// </summary>
	public static bool[] isHuman = { true, false, false, false };
	public static bool[] isActive = { true, true, true, true };
	public static bool longGame = true;
	public static bool hitBonusRule=true;
	public static bool homerunBonusRule=true;
	public static List<int> scoreboard;
	public static string[] names={ "", "", "", "" };
	public static Color[] colors= {new Color(0.33f, 0.71f, 1f),
							new Color(0.98f, 0.41f, 0.4f),
							new Color(0.52f, 0.76f, 0.15f),
							new Color(0.94f, 0.78f, 0.04f) };

	/// <summary>
	/// Stays -1 until NextPlayer picks the first player.
	/// </summary>
	protected int currentPlayer=-1;
	/// <summary>
	/// Index of the die now being resolved; -1 between turns.
	/// </summary>
	protected int checkingRoll=-1;
	protected AudioSource audio;
	public GameObject[] piecePrefab;
	public GameObject[] dicePrefab;
	public GameObject[] victoryPrefab;
	public GameObject victoryParticlePrefab;
	public AudioClip startGameClip;
	public AudioClip startTurnClip;
	public AudioClip pieceEndClip;
	public AudioClip captureClip;
	public AudioClip exitNestClip;
	public AudioClip[] endMoveClip;
	public AudioClip endMove2Clip;
	public AudioClip startMoveClip;
	public AudioClip gameOverClip;
	public AudioClip bonusRollClip;
	public AudioClip blockadeOnClip;
	public AudioClip blockadeOffClip;
	public AudioClip noMovesClip;

	protected Piece[,] allPieces=new Piece[4, 4];
	protected Space[,] allBases=new Space[4, 4];
	protected Space[,] allEnds=new Space[4, 4];
	protected List<Space>[] ways=new List<Space>[4];
	protected Dice[] dice=new Dice[4];
	private bool[] finished=new bool[4];
	protected float[] playerProgress=new float[4];
	/// <summary>
	/// While above zero, NextPlayer gives the same player another roll.
	/// </summary>
	protected int additionalMoves=0;
	protected int[] currRoll;
	protected Piece lastMovedPiece;
	protected ParticleSystem victoryParticle;
	protected bool hitBonus;
	protected bool homerunBonus;

	protected abstract void PrepareGame();	// inicializálás a grafikai környezet környezet megkapása utáni lépésben
	public abstract void SetRolls(int[] result);	// megkapja a kockák értékeit járás elkezdésére
	public abstract IEnumerator Move(Piece p);		// fog-e csak mozogni avagy kicsapni valakit, etc.
	protected abstract bool CheckAvailableMoves();  // játékosnak akkor döntöget kockákról, ha tud mozogni
	protected abstract void BeforeRoll();

	private void Awake()
	{
		instance=this;
		// Setting half-height to 5/aspect fixes the visible width at 10 world units on any screen
		// shape.
		Camera.main.orthographicSize=5f/Camera.main.aspect;
		audio = GetComponent<AudioSource>();
		scoreboard=new List<int>();
		for (int i=0; i<4; i++) {
			// Inactive players count as finished from the start, so turns skip them and their
			// progress is -1.
			finished[i]=!isActive[i];
			playerProgress[i]=isActive[i]?0f:-1f;
			if (names[i]=="") {
				names[i]=LanguagePack.GetTranslatedString("TID_PLAYER_" + i);
			}
		}
		// The particle system sits 0.25 above the y value of orthographicSize.
		victoryParticle=Instantiate(victoryParticlePrefab, new Vector3(0f, Camera.main.orthographicSize + 0.25f, -2f), Quaternion.identity, transform).GetComponent<ParticleSystem>();
		PrepareGame();
	}
	private IEnumerator Start()
	{
		PlaySound(startGameClip);
		yield return new WaitForSeconds(1f);
		StartCoroutine(NextPlayer());
	}
	public static void PlaySound(AudioClip clip)
	{
		// The null check lets static callers play sounds before Awake has set instance.
		if (instance != null) {
			instance.audio.PlayOneShot(clip);
		}
	}
	/// <summary>
	/// True when none of the player's four pieces stands on any of that player's four base spaces.
	/// </summary>
	protected bool IsAllOut(int player)
	{
		for (int i=0; i<4; i++) {
			Space s=allPieces[player, i].GetSpace();
			if (s==allBases[player, 0]||s==allBases[player, 1]||s==allBases[player, 2]||s==allBases[player, 3])
			{
				return false;
			}
		}
		return true;
	}
	public bool IsHuman()
	{
		return isHuman[currentPlayer];
	}
	public int GetCheckingRoll()
	{
		return checkingRoll;
	}
	/// <summary>
	/// Returns the first base, in index order, that no piece of that colour stands on, or null when
	/// all four are taken. Setting j to 4 ends the inner scan on a match, and reaching j==3 without
	/// one means the base is free. With pieces on bases 0 and 1, it returns base 2.
	/// </summary>
	public Space GetFreeBase(int color) // base of color
	{
		for (int k=0; k<4; k++) {
			for (int j=0; j<4; j++) {
				if (allPieces[color, j].GetSpace()==allBases[color, k])
				{
					j=4;
				}
				else if (j==3) {
					return allBases[color, k];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Only the current player's dice stay visible; BeforeRoll runs after the roll has been
	/// requested.
	/// </summary>
	private void Roll()
	{
		for (int i=0; i<4; i++) {
			dice[i].gameObject.SetActive(i==currentPlayer);
		}
		dice[currentPlayer].ReadyForRoll();
		BeforeRoll();
	}
	/// <summary>
	/// Hit bonus, homerun bonus and extra moves are checked in that order, and any of them makes
	/// the same player roll again. Only the last branch passes the turn.
	/// </summary>
	protected IEnumerator NextPlayer()
	{
		checkingRoll=-1;
		for (int i=0; i<4; i++) {
			dice[i].gameObject.SetActive(false);
		}
		if (hitBonus&&hitBonusRule) {
			hitBonus=false;
			if (homerunBonus&&homerunBonusRule)
			{
				homerunBonus=false;
				if (additionalMoves>0)
				{
					HUD.instance.ShowInfo(numDice > 1 ? 36 : 33, colors[currentPlayer]);	// JOBB EXTRA + JOBB HIT + HOMERUN BONUS
				}
				else
				{
					HUD.instance.ShowInfo(30, colors[currentPlayer]);	// DOUBLE + HOMERUN + HIT
				}
				
			}
			else if (additionalMoves>0)
			{
				HUD.instance.ShowInfo(numDice > 1 ? 34 : 31, colors[currentPlayer]);	// JOBB EXTRA + JOBB HIT
			}
			else {
				HUD.instance.ShowInfo(28, colors[currentPlayer]);	// DOUBLE + HIT
			}
			PlaySound(bonusRollClip);
			yield return new WaitForSeconds(1f);
			Roll();
		}
		else if (homerunBonus&&homerunBonusRule) {
			homerunBonus=false;
			if (additionalMoves>0)
			{
				HUD.instance.ShowInfo(numDice > 1 ? 35 : 32, colors[currentPlayer]);	// JOBB EXTRA + JOBB HOMERUN BONUS
			}
			else
			{
				HUD.instance.ShowInfo(29, colors[currentPlayer]);	// DOUBLE + HOMERUN
			}
			PlaySound(bonusRollClip);
			yield return new WaitForSeconds(1f);
			Roll();
		}
		else if (additionalMoves>0) {
			hitBonus=false;
			homerunBonus=false;
			HUD.instance.ShowInfo(numDice > 1 ? 13 : 12, colors[currentPlayer]);	// EXTRA MOVES
			PlaySound(bonusRollClip);
			yield return new WaitForSeconds(1f);
			Roll();
		} else {
			hitBonus=false;
			homerunBonus=false;
			lastMovedPiece=null;
			do
			{
				// The do-while always moves at least one seat; from -1 it goes to player 0. It
				// needs at least one unfinished player.
				currentPlayer=(currentPlayer + 1)%4;
			}
			while (finished[currentPlayer]);
			HUD.instance.ShowInfo(names[currentPlayer] + LanguagePack.GetTranslatedString("TID_POPUP_27"), colors[currentPlayer]);
			PlaySound(startTurnClip);
			yield return new WaitForSeconds(1f);
			Roll();
		}
	}
	protected void UncheckAll()
	{
		for (int i = 0; i<4; i++) {
			for (int j=0; j<4; j++) {
				allPieces[i, j].SetCheck(false, false, false, false, false);
			}
		}
	}
	public int GetCurrentPlayer()
	{
		return currentPlayer;
	}
	/// <summary>
	/// When moves exist, the dice get yellow checkmarks and human players pick a piece themselves.
	/// Otherwise the code waits one second and tries the next die. With numDice 2, a failure on die
	/// 0 tries die 1, and a failure there gives checkingRoll 2 and passes the turn.
	/// </summary>
	protected IEnumerator ResolveRolls()
	{
		if (CheckAvailableMoves()) {
			dice[currentPlayer].SetCheckColor(Color.yellow);
			if (!IsHuman()) {
				MakeMove();
			}
		} else { // wait a little, then check next roll
			HUD.instance.ShowInfo(10, colors[currentPlayer]);	// NO MOVES
			dice[currentPlayer].SetCheckColor(Color.red);
			PlaySound(noMovesClip);
			yield return new WaitForSeconds(1f);
			checkingRoll++;
			if (checkingRoll>=numDice) {
				StartCoroutine (NextPlayer()); 
			} else {StartCoroutine (ResolveRolls()); }
		}
	}
	/// <summary>
	/// A player finishes once GetFreeEnd finds no free end space, and is then added to scoreboard.
	/// In a short game, the first finisher ends the game and each other unfinished player is
	/// inserted before the first entry with lower progress. For example, with scoreboard [2] and
	/// progress 4, 1.5 and 2.5 for players 2, 0 and 1, the result is [2,1,0]. In a long game, the
	/// game ends when one player is left, and that player goes last.
	/// </summary>
	public bool CheckGameOver()
	{
		for (int i=0; i<4; i++) {
			if (!finished[i]&&GetFreeEnd(i)==null) {
				finished[i]=true;
				scoreboard.Add(i);
				additionalMoves=0;
				if (!longGame) {
					for (int j=0; j<4; j++) {
						if (!finished[j]) {
							finished[j]=true;
							for (int k=0; k<scoreboard.Count; k++) {
								if (playerProgress[j]>playerProgress[scoreboard[k]])
								{
									scoreboard.Insert(k, j);
									break;
								}
								else if (k==scoreboard.Count - 1)
								{
									scoreboard.Add(j);
									break;
								}
							}
						}
					}
					return true;
				}
			}
		}
		if (HowManyLeft()==1) {
			for (int i=0; i<4; i++) {
				if (!finished[i]) {
					scoreboard.Add(i);
					return true;
				}
			}
		}
		return false;
	}
	protected int HowManyLeft()
	{
		int count=0;
		for (int i=0; i<4; i++) {
			if (!finished[i]) {
				count++;
			}
		}
		return count;
	}
	/// <summary>
	/// Works like GetFreeBase, but over the end spaces.
	/// </summary>
	public Space GetFreeEnd(int color)
	{
		for (int k=0; k<4; k++) {
			for (int j=0; j<4; j++) {
				if (allPieces[color, j].GetSpace()==allEnds[color, k])
				{
					j=4;
				}
				else if (j==3) {
					return allEnds[color, k];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Scans colours and pieces in index order. When everyColor is false, the current player's
	/// pieces are skipped.
	/// </summary>
	public Piece GetPiece(Space s, bool everyColor=true)// returns first piece found on Space s
	{
		for (int i=0; i<4; i++) {
			for (int j=0; j<4; j++)
			{
				if (allPieces[i, j].GetSpace()==s) {
					if (everyColor||allPieces[i, j].GetColor()!=currentPlayer) {
						return allPieces[i, j];
					}
				}
			}
		}
		return null;
	}
	protected IEnumerator AfterMove()
	{
		UncheckAll();
		for (int i=0; i<4; i++) {
			if (isActive[i]) {
				// A player's progress is the sum of the four pieces' GetProgress values.
				playerProgress[i]=allPieces[i, 0].GetProgress()+allPieces[i, 1].GetProgress()+allPieces[i, 2].GetProgress()+allPieces[i, 3].GetProgress();
			}
		}
		if (CheckGameOver()==false) {
			checkingRoll++;
			// A player who has just finished gives up the rest of their dice.
			if (checkingRoll>=numDice||finished[currentPlayer])
			{
				StartCoroutine(NextPlayer());
			} else {
				StartCoroutine(ResolveRolls());
			}
		}
		else
		{
			PlaySound(gameOverClip);
			yield return new WaitForSeconds(1.75f);
			HUD.instance.ShowResult();
		}
	}
	public float GetPlayerProgress(int player)
	{
		// Values of zero or below (no progress, or -1 for inactive) are returned unchanged. For
		// example, 0.005 becomes 0.0101.
		if (playerProgress[player]<=0f)
		{
			return playerProgress[player];
		}
		return Mathf.Max(0.01f, playerProgress[player])+0.0001f; // so the circle looks progressed even at worst
	}
	protected void ShowWinner(int currentPlayer)
	{
		// The place comes from scoreboard.Count: with 0 entries the key is TID_WINNER1, prefab 0
		// is used and the animator speed is 1; with 2 entries the speed is 0.8.
		HUD.instance.ShowInfo(names[currentPlayer] + LanguagePack.GetTranslatedString("TID_WINNER" + (1 + scoreboard.Count)), colors[currentPlayer]);
		victoryParticle.Play();
		Instantiate(victoryPrefab[scoreboard.Count], Vector3.Lerp(allBases[currentPlayer, 0].pos, allBases[currentPlayer, 3].pos, 0.5f), Quaternion.identity, transform).GetComponent<Animator>().speed=1f-0.1f*scoreboard.Count;
		dice[currentPlayer].gameObject.SetActive(false);
	}
	/// <summary>
	/// Tries, in order: finishing a piece, hitting while going out, hitting, going out, going near
	/// the end, then moving a checked piece on the first way space. Last of all it takes any
	/// checked piece, scanning from a random start index. If no piece is checked, nothing moves.
	/// </summary>
	public void MakeMove() // chooses the best available option
	{
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].CanEnd())
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].CanHit()&&allPieces[currentPlayer, i].CanGoOut())
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].CanHit())
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].CanGoOut())
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].CanGoNearEnd())
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, i].GetCheck()&&allPieces[currentPlayer, i].GetSpace()==ways[currentPlayer][0])
			{
				StartCoroutine(Move(allPieces[currentPlayer, i]));
				return;
			}
		}
		int start = Random.Range(0, 4);
		for (int i=0; i<4; i++) {
			if (allPieces[currentPlayer, (i + start) % 4].GetCheck()) {
				StartCoroutine(Move(allPieces[currentPlayer, (i + start) % 4]));
				return;
			}
		}
	}
}
