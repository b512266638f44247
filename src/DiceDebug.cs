using UnityEngine;

/// <summary>
/// Clickable choice that fixes a die's next value for testing.
/// </summary>
public class DiceDebug : MonoBehaviour
{
	public Transform checkmark;
	private Dice d;
	private int numDice;
	private void Awake()
	{
		d=GetComponentInParent<Dice>();
	}
	public void SetNumDice(int val)
	{
		numDice=val;
		return;
	}
	private void OnMouseDown()
	{
		// The sibling index gives 0-based order, so the first child sets the value to 1.
		d.SetNextRoll(numDice, transform.GetSiblingIndex() + 1);
		checkmark.position=new Vector3(checkmark.position.x, transform.position.y, checkmark.position.z);
	}
}
