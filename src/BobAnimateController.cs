/*
 * Turns public request flags into Animator triggers once per frame and pushes blend as the Blend
 * float. Most flags are cleared after firing so each request plays once; isDead is left set, so
 * the dead trigger is set again every frame.
 */
using UnityEngine;

public class BobAnimateController : MonoBehaviour
{
	public float blend;
	public bool doWalk;
	public bool doJump;
	public bool doPunch;
	public bool doKick;
	public bool isDead;
	public bool wasHit;
	
	public Animator _animator;

	void Awake() {
		_animator = GetComponent<Animator>();
	}
	
	void Start ()
	{
		doWalk = false;
		doPunch = false;
		doKick = false;
		isDead = false;
		wasHit = false;
	}

	void Update ()
	{
		// Values run 0 to 9: punches go right below 5 and kicks go right above 4, each half the
		// time.
		int sideRoll = Random.Range(0, 10);

		if (doWalk)
		{
			_animator.SetTrigger("locomotion");
			doWalk = false;
		}
		if (doJump)
		{
			_animator.SetTrigger("jump");
			doJump = false;
		}
		if (doPunch)
		{
			if (sideRoll < 5)
			{
				_animator.SetTrigger("punchRT");
				doPunch = false;
			}
			else
			{
				_animator.SetTrigger("punchLT");
				doPunch = false;
			}
		}
		if (doKick)
		{
			if (sideRoll > 4)
			{
				_animator.SetTrigger("kickRT");
				doKick = false;
			}
			else
			{
				_animator.SetTrigger("kickLT");
				doKick = false;
			}
		}

		if (isDead)
		{
			_animator.SetTrigger("dead");
		}
		if (wasHit)
		{
			_animator.SetTrigger("Hit");
			wasHit = false;
		}

		_animator.SetFloat("Blend", blend);


	}
}
