using UnityEngine;

/// <summary>
/// One token: its colour, the Space it stands on and its share of the player's progress. While
/// checked it shows its mark and a human can click it to move.
/// </summary>
public class Piece : MonoBehaviour
{
	public GameObject checkMark;
	private int color;
	private float progress;
	private Space space;
	private bool check, hit, goOut, end, nearEnd;
	private Vector3 from, to;
	private float flight=1f, speed=1f, jump;

	public void SetColor(int c)
	{
		color=c;
	}
	public int GetColor()
	{
		return color;
	}
	public void SetProgress(float p)	// share of the player's progress, 0 to 0.25
	{
		progress=p;
	}
	public float GetProgress()
	{
		return progress;
	}
	public void SetScale(float s)
	{
		transform.localScale=Vector3.one*s;
	}
	public Space GetSpace()
	{
		return space;
	}
	/// <summary>
	/// Stands the piece on s and starts a hop there, jump high, over 0.5 / speed seconds; a
	/// blockade's second position is taken when s is one at the time of the call.
	/// </summary>
	public void SetSpace(Space s, float speed, float jump)
	{
		space=s;
		from=transform.position;
		to=s.isBlockade ? s.pos2 : s.pos;
		this.speed=speed;
		this.jump=jump;
		flight=0f;
	}
	public void SetCheck(bool showCheck, bool hit, bool show, bool end, bool next)
	{
		check=showCheck;
		this.hit=hit;
		goOut=show;
		this.end=end;
		nearEnd=next;
		checkMark.SetActive(showCheck);
	}
	public bool GetCheck()
	{
		return check;
	}
	public bool CanHit()
	{
		return check&&hit;
	}
	public bool CanGoOut()
	{
		return check&&goOut;
	}
	public bool CanEnd()
	{
		return check&&end;
	}
	public bool CanGoNearEnd()
	{
		return check&&nearEnd;
	}
	public bool CanUnblock()
	{
		return check&&space.isBlockade;
	}
	private void Update()
	{
		if (flight<1f) {
			flight=Mathf.MoveTowards(flight, 1f, 2f*speed*Time.deltaTime);
			transform.position=Vector3.Lerp(from, to, flight)+Vector3.up*(0.2f*jump*Mathf.Sin(flight*Mathf.PI));
		}
	}
	private void OnMouseDown()
	{
		// Paused, not a piece that may move, or not a human's turn.
		if (Time.timeScale==0f||!check||!GameManager.instance.IsHuman())
		{
			return;
		}
		GameManager.instance.StartCoroutine(GameManager.instance.Move(this));
	}
}
