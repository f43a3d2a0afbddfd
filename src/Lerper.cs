/*
 * Eases its transform toward a target position and rotation each frame. The GoTo methods set a
 * target, a speed and a moving flag, and Update lerps toward the target by a capped frame time
 * times that speed. Once within 1 unit or 0.1 degrees, the Finish methods snap exactly onto the
 * target and clear the flag. The Quit methods clear the flag without snapping.
 */
using UnityEngine;

public class Lerper : MonoBehaviour {
	private bool       mArrivedAtPos = true;
	private float      mRotSpeed = 7f;
	private float      mMoveSpeed = 7f;

	public Quaternion P_TargetRotation { get; set; }
	public Vector3    P_TargetPosition { get; set; }
	public bool       P_MovingPosition { get; private set; }
	public bool       P_MovingRotation { get; private set; }
	public float      P_Speed { get; set; }

	public void Update() {

		MoveToPos();
		MoveToRot();
	}

	public void GoToPosNRot( Vector3 pos, Quaternion rot, float moveSpeed = 7 , float rotSpeed = 7 )
    {
        GoToPos( pos, moveSpeed );
        GoToRot( rot, rotSpeed );

    }

	public void GoToPos(Vector3 pos, float speed = 7f)
	{
		mMoveSpeed = speed;
		P_TargetPosition = pos;
		P_MovingPosition = true;
	}

	public void GoToRot(Quaternion rot, float speed = 7f)
	{
		mRotSpeed = speed;
		P_TargetRotation = rot;
		P_MovingRotation = true;
	}

	public void FinishRotation()
    {
        if ( P_MovingRotation )
        {
            transform.rotation = P_TargetRotation;
        }
        P_MovingRotation = false;
      
    }

	private float DTime()
	{
		// Capping the frame time keeps a long frame from overshooting: at speed 7 the lerp
		// fraction is at most 0.231, so each frame closes at most about 23% of the remaining gap.
		return Mathf.Min( Time.deltaTime , 0.033f );
	}

	private void MoveToRot() 
    {
        // The lerp factor is a fraction of the remaining gap, so rotation slows as it nears the
        // target, and the 0.1-degree threshold ends it.
        if ( Quaternion.Angle( transform.rotation , P_TargetRotation ) > 0.1f && P_MovingRotation )
        {
            transform.rotation = Quaternion.Lerp( transform.rotation, P_TargetRotation, DTime() * mRotSpeed );
        }
        else
        {
            // Also runs every frame while idle; it only writes the rotation when P_MovingRotation
            // is set.
            FinishRotation();
        }
    }

    private void MoveToPos()
    {
        // Snaps exactly onto the target once within 1 unit.
        if (Vector3.Distance(transform.position, P_TargetPosition) > 1f && P_MovingPosition)
		{   
            // A target 10 units away at speed 7 with a 0.02 s frame moves 1.4 units this frame.
            transform.position = Vector3.Lerp(transform.position, P_TargetPosition, DTime() * mMoveSpeed);
		}
        else
        {
            FinishTranslation();
        }
    }

	/// <summary>
	/// Stops without snapping, leaving the object wherever the last lerp put it.
	/// </summary>
	public void QuitTranslation() 
    {
        P_MovingPosition = false;
    }

	public void QuitRotation() 
    {
        P_MovingRotation = false;
    }

    /// <summary>
    /// Public, so callers can force the snap before the 1-unit threshold is reached.
    /// </summary>
    public void FinishTranslation()
    {
        if ( P_MovingPosition )
        {
            transform.position = P_TargetPosition;
        }
        P_MovingPosition = false;
    }
}
