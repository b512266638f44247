/*
 * A click on a debug face sets its die's next value to the face's sibling index plus one, and
 * moves the checkmark to that face's height.
 */
using UnityEngine;

public class DiceDebug : MonoBehaviour
{
	public Transform checkmark;
	private Dice d;
	private int diceIndex;
	private void Awake()
	{
		d=GetComponentInParent<Dice>();
	}
	public void SetDiceIndex(int val)
	{
		diceIndex=val;
	}
	private void OnMouseDown()
	{
		d.SetNextRoll(diceIndex, transform.GetSiblingIndex() + 1);
		checkmark.position=new Vector3(checkmark.position.x, transform.position.y, checkmark.position.z);
	}
}
