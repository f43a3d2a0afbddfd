using UnityEngine;

public class DisplaySelectedMap : MonoBehaviour
{
    public GameObject[] maps;

    // Use this for initialization
    void Start () {
        // The map number is 1-based: map 1 selects element 0.
        maps[MapSelector.mapNr - 1].SetActive(true);

	}
	
    // Update is called once per frame
    void Update () {
	
	}
}
