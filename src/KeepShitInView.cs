/*
 * Frames the battle from a camera each frame. It averages each team's unit positions and puts the
 * battlefield-centre marker at the midpoint of the two averages. It places the camera mMaxZoomIn
 * units behind that marker along its forward axis, then backs away in 0.25 steps until every
 * living unit's position falls inside the viewport. Units are gathered and split once at start, so
 * units created later are not framed.
 */
using UnityEngine;


public class KeepShitInView : MonoBehaviour {

	[SerializeField]
	private Transform mTestPoint;
	[SerializeField]
	private Transform mBattleFieldCenter;

	Vector3 mStartPos;

	Camera mFakeCam;

	UnitHandler[] mUnits;
	UnitHandler[] mBlueTeam;
	UnitHandler[] mRedTeam;

	[SerializeField]
	private float		mMaxZoomIn;

	// Use this for initialization
	void Start () {

		mUnits = GameObject.FindObjectsOfType<UnitHandler>();

		SortUnits();

		mFakeCam = GetComponent<Camera>();

		mStartPos = transform.position;
	}


	private void SortUnits()
	{
		var blueTeam = new System.Collections.Generic.List<UnitHandler>();
		var redTeam  = new System.Collections.Generic.List<UnitHandler>();
	
		foreach (var unit in mUnits)
		{
			// Team 2 goes to blue; every other team value, not only 1, counts as red.
			if (unit.team == 2)
			{
				blueTeam.Add(unit);
			}
			else
			{
				redTeam.Add(unit);
			}
		}

		mBlueTeam = blueTeam.ToArray();
		mRedTeam = redTeam.ToArray();
	}

	/// <summary>
	/// Needs at least one unit. The else-if cannot miss a case, because a unit below the current
	/// least cannot also be above the current greatest.
	/// </summary>
	private void FindLeastnGreatestX(UnitHandler[] units, out UnitHandler greatestX, out UnitHandler leastX)
	{
		greatestX = units[0];
		leastX = units[0];
		foreach (var unit in units)
		{
			if (unit.Position.x < leastX.Position.x)
			{
				leastX = unit;
			}
			else if (unit.Position.x > greatestX.Position.x)
			{
				greatestX = unit;
			}
		}
	}

	private Vector3 PosOfUnit(UnitHandler unit)
	{
		return unit.Position;
	}

	private Vector3 MiddleOfUnits(UnitHandler[] units)
	{
		Vector3 sum;
		int index;
		sum = new Vector3();
		index = 0;
		for (; index < units.Length; index++)
		{
			sum += units[index].Position;
		}
		// A plain average that includes dead units: units at x 0, 2 and 4 give x 2. The array must
		// not be empty.
		return sum / index;
	}

	private Vector3 MiddleOfDudes()
	{
		var blueTeamPos = MiddleOfUnits(mBlueTeam);
		var redTeamPos = MiddleOfUnits(mRedTeam);

		// Each team's average counts equally, so a team of ten and a team of one pull the centre
		// the same amount.
		var mid = (blueTeamPos + redTeamPos) / 2;

		mBattleFieldCenter.position = mid;
		
		return mid;
	}
	
	void Update () {

		bool needsUpdate = true;
		int failSafe = 0;

		UnitHandler unit;
		Vector3 pos;

		var lookPos = MiddleOfDudes();



		mBattleFieldCenter.transform.position = lookPos;

		Debug.DrawLine(lookPos, mBattleFieldCenter.TransformPoint(Vector3.forward * -1 * mMaxZoomIn));
		Debug.Log(lookPos + " " + mBattleFieldCenter.transform.right * -1 * mMaxZoomIn);
		mTestPoint.position = lookPos;

		// The camera restarts each frame from this fixed offset, so zooming out never accumulates
		// across frames.
		transform.position = mBattleFieldCenter.TransformPoint(Vector3.forward * -1 * mMaxZoomIn);

		//iterate		
		//zoom out settle in the same frame
		for(int i= 0; i < mUnits.Length; i++)
		{
			unit = mUnits[i];

			if(unit.Alive)
			{
				pos = unit.Position;
			}
			else
			{
				continue;
			}
	
			failSafe = 0;
			needsUpdate = true;
			while(needsUpdate)
			{
				if(failSafe > 1000000)
				{
					Debug.Log("Giving up in zoomingout");
					break;
				}
				
				// WorldToViewportPoint gives normalized coordinates, and the camera rect is
				// normalized too; Contains tests only x and y.
				if (!mFakeCam.rect.Contains(mFakeCam.WorldToViewportPoint(pos) ))
				{
					// Moves along the parent's back axis and re-aims at the centre; the loop gives
					// up after more than a million steps.
					transform.localPosition += Vector3.back * 0.25f;
					transform.LookAt(lookPos);
				}
				else
				{
					needsUpdate = false;
				}
				failSafe++;
			}

			// Each living unit adds an extra 0.1 margin after it fits, so eight living units push
			// the camera back at least 0.8 further.
			transform.localPosition += Vector3.back * 0.1f;
		}
		
	}
}
