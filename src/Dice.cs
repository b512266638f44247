/*
 * Builds one die sprite per GameManager.numDice and runs each roll for the current player. A human
 * starts a roll by clicking, and a computer player rolls straight away. Roll picks the values and
 * sorts them from highest to lowest. Update then plays a 1.5 second animation and hands the final
 * values to GameManager.SetRolls. Between rolls, Update puts a checkmark on the die whose index
 * GameManager.GetCheckingRoll returns.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{
	private const bool showDebug = false;
	public Sprite[] numbers;
	public Sprite[] anim;
	public AudioClip rollClip;
	/// <summary>
	/// Each array holds one entry per die, so numDice must be set before this component is created.
	/// </summary>
	private GameObject[] readyMark = new GameObject[GameManager.numDice];
	private SpriteRenderer[] dice = new SpriteRenderer[GameManager.numDice];
	private SpriteRenderer[] checkmark = new SpriteRenderer[GameManager.numDice];
	private int[] rolls = new int[GameManager.numDice];
	/// <summary>
	/// Values chosen through DiceDebug, used only when showDebug is on.
	/// </summary>
	private int[] nextRoll = new int[GameManager.numDice];
	private GameObject[] debug=new GameObject[GameManager.numDice];
	/// <summary>
	/// Seconds left in the roll animation; zero means idle.
	/// </summary>
	private float timer=0f;
	private void Awake()
	{
		Transform[] tr=new Transform[GameManager.numDice];
		// The first child is the template die, and it is cloned until there are numDice dice.
		tr[0]=transform.GetChild(0);
		for (int i=1; i<GameManager.numDice; i++) {
			tr[i]=Instantiate(tr[0], transform);
		}
		for (int i=0; i<GameManager.numDice; i++) {
			// Spreads the dice 0.75 units apart, centred on the parent; with 3 dice the x
			// positions are -0.75, 0 and 0.75.
			tr[i].localPosition=0.75f*(i-(GameManager.numDice-1)/2f)*Vector3.right;
			checkmark[i]=tr[i].GetChild(0).GetComponent<SpriteRenderer>();
			dice[i]=tr[i].GetChild(1).GetComponent<SpriteRenderer>();
			dice[i].sprite=numbers[Random.Range(0, 6)];
			readyMark[i]=tr[i].GetChild(2).gameObject;
			readyMark[i].SetActive(false);
			nextRoll[i]=6;
			if (tr[i].childCount>3) {
				debug[i]= tr[i].GetChild(3).gameObject;
				// Every child of the debug object except the last one gets this die's index.
				for (int j=0; j<debug[i].transform.childCount-1; j++) {
					debug[i].transform.GetChild(j).GetComponent<DiceDebug>().SetDiceIndex(i);
				}
			}
		}
	}
	public void SetNextRoll(int diceIndex, int roll)
	{
		nextRoll[diceIndex]=roll;
	}
	public void ReadyForRoll()
	{
		if (GameManager.instance.IsHuman()) {
			for (int i=0; i<checkmark.Length; i++) {
				checkmark[i].gameObject.SetActive(false);
				readyMark[i].SetActive(true);
				if (debug[i]!=null) {
					debug[i].SetActive(showDebug);
				}
			}
		} else {
			Roll();
		}
	}
	private void OnMouseDown()
	{
		// A click counts only while the game is not paused and die 0 shows its ready mark, which
		// ReadyForRoll turns on for human players only.
		if (Time.timeScale==0f||!readyMark[0].activeSelf)
		{
			return;
		}
		Roll();
	}
	public void Roll()
	{
		timer=1.5f;
		for (int i=0; i<rolls.Length; i++) {
			// The integer Random.Range excludes its upper bound, so the values run from 1 to
			// numbers.Length.
			rolls[i]=Random.Range(1, numbers.Length+1);
			// When every base space of the current player is occupied, the first die is forced to
			// toMoveOut half of the time.
			if (i==0&&GameManager.instance.GetFreeBase(GameManager.instance.GetCurrentPlayer())==null&&Random.Range(0, 2)==0)
			{
				rolls[0]=GameManager.toMoveOut;
			}
			if (showDebug) rolls[i]=nextRoll[i];
			checkmark[i].gameObject.SetActive(false);
			readyMark[i].SetActive(false);
			if (debug[i]!=null) {
				debug[i].SetActive(false);
			}
		}
		// Sorting and then reversing leaves the values in descending order, so GetRoll(0) returns
		// the highest.
		System.Array.Sort(rolls);
		System.Array.Reverse(rolls);
		GameManager.PlaySound(rollClip);
	}
	public void SetCheckColor(Color c)
	{
		for (int i=0; i<checkmark.Length; i++) {
			checkmark[i].color=c;
		}
	}
	public int GetRoll(int i)
	{
		return rolls[i];
	}
	private void Update()
	{
		if (timer>0f) {
			// MoveTowards stops exactly at 0, so SetRolls runs once and the next frame falls
			// through to the checkmark branch.
			timer=Mathf.MoveTowards(timer, 0f, Time.deltaTime);
			if (timer==0f)
			{
				GameManager.instance.SetRolls(rolls);
			}
			else if (timer<0.5f)
			{
				for (int i=0; i<rolls.Length; i++) {
					dice[i].sprite = numbers[rolls[i]-1];
					dice[i].transform.localScale=Vector3.one;
				}
			}
			else
			{
				for (int i=0; i<rolls.Length; i++) {
					dice[i].sprite=anim[(int)(anim.Length*(1.5f-timer)) % anim.Length];
					// The scale is 1 at timer 1.5 and 0.5 and peaks at 1.5 when the timer is 1.0.
					dice[i].transform.localScale=Vector3.one*(1f+0.5f * Mathf.Sin((timer-0.5f)*Mathf.PI));
				}
			}
		} else {
			for (int i=0; i < dice.Length; i++) {
				// While checkingRoll is -1, no checkmark shows.
				checkmark[i].gameObject.SetActive(i==GameManager.instance.GetCheckingRoll());
			}
		}
	}
}
