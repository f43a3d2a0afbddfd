using UnityEngine;

/// <summary>
/// The selected map, numbered from 1. The map buttons call SelectMap with their number.
/// </summary>
public class MapSelector : MonoBehaviour
{
    public static int mapNr = 1;

    public void SelectMap(int number)
    {
        mapNr = number;
    }
}
