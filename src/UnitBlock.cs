using UnityEngine;

/// <summary>
/// Holds a unit's name, cost and team on its object, with no behaviour.
/// </summary>
public class UnitBlock : MonoBehaviour 
{
	private string mPUnitName;
	private int mPCost;
	private int mPTeam;

	public string P_UnitName
	{
		get
		{
			return mPUnitName;
		}
		set
		{
			mPUnitName = value;
		}
	}
	public int P_Cost
	{
		get
		{
			return mPCost;
		}
		set
		{
			mPCost = value;
		}
	}
	public int P_Team
	{
		get
		{
			return mPTeam;
		}
		set
		{
			mPTeam = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
