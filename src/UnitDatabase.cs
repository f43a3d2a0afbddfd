/*
 * Holds the configured unit handlers. GetUnit returns the first handler whose object name matches
 * case-insensitively and throws when none matches.
 */
using UnityEngine;

public class UnitDatabase : Singleton<UnitDatabase>
{
	[SerializeField]
	private UnitHandler[] m_units;
	
	public UnitHandler[] Units
	{
		get
		{
			return m_units;
		}
	}
	
	public UnitHandler GetUnit(string unitName)
	{
		for (int i = 0; i < m_units.Length; ++i)
		{
			if (unitName.ToLower() == Units[i].name.ToLower())
			{
				return Units[i];
			}
		}
		
		throw new System.Exception("Couldn't find unit: " + unitName);
	}
}
