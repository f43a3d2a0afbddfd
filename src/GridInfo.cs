/*
 * Holds a grid cell's position and an idle or highlighted state, both exposed through plain get
 * and set properties with no checks.
 */
using UnityEngine;


public class GridInfo : MonoBehaviour 
{
	public enum State
	{
		Idle,
		Highlighted
	}

	Vector2		mGridPosition;
	State			mState = State.Idle;


	/// <summary>
	/// Setting the state through this property does not go through ChangeState.
	/// </summary>
	public State P_State
	{
		get
		{
			return mState;
		}
		set
		{
			mState = value;
		}
	}

	public Vector2 P_GridPosition
	{
		get
		{
			return mGridPosition;
		}
		set
		{
			mGridPosition = value;
		}
	}

	private void ChangeState(State state)
	{
		switch(mState)
		{
			case State.Highlighted:
				break;
			case State.Idle:
				break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
