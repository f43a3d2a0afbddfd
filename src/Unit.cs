/*
 * Records a placed unit's load path, team index and position, taken from a scene object at
 * construction. The position is copied once into three floats, while rotation is read live from
 * the kept transform. Moving the object later therefore changes RealRotation but not RealPosition.
 */
using UnityEngine;

public class Unit
{
	private string mLoadPath;
	private int mTeamIndex;
	private string mExtra;

	private float xPos;
	private float yPos;
	private float zPos;

	private Transform mTempTransformObject;

	public Unit(GameObject obj, UnitInfoWrapper wrapperInfo)
	{
		mTempTransformObject = obj.transform;

		xPos = mTempTransformObject.position.x;
		yPos = mTempTransformObject.position.y;
		zPos = mTempTransformObject.position.z;

		mTeamIndex = wrapperInfo.CurrentTeam;

		mLoadPath = wrapperInfo.LoadPath;
	}

	/// <summary>
	/// The copy shares the same transform reference and copies the captured coordinates.
	/// </summary>
	public Unit(Unit unitClone)
	{
		xPos = unitClone.xPos;
		yPos = unitClone.yPos;
		zPos = unitClone.zPos;

		mTempTransformObject = unitClone.TempTransformObject;

		mTeamIndex = unitClone.TeamIndex;

		mLoadPath = unitClone.LoadPath;
	}

	/// <summary>
	/// Without a team argument the unit gets team index 2.
	/// </summary>
	public Unit(GameObject obj, string loadPath, int team = 2)
	{
		mTempTransformObject = obj.transform;

		xPos = mTempTransformObject.position.x;
		yPos = mTempTransformObject.position.y;
		zPos = mTempTransformObject.position.z;

		mTeamIndex = team;

		mLoadPath = loadPath;
	}

	public string LoadPath
	{
		get
		{
			return mLoadPath;
		}
	}
	
	public int TeamIndex
	{
		get
		{
			return mTeamIndex;
		}
	}
	
	public Vector3 RealPosition
	{
		get
		{
			return new Vector3(xPos, yPos, zPos);
		}
	}
	
	public Quaternion RealRotation
	{
		get
		{
			return TeamIndex == 1 ? ObjectRotation : ObjectRotation;
		}

	}

	private Quaternion ObjectRotation
	{
		get
		{
			return mTempTransformObject.rotation;
		}
	}

	public Transform TempTransformObject
	{
		get
		{
			return mTempTransformObject;
		}
	}
}
