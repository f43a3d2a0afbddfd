/*
 * Left clicks during placement drop an empty box, named by the brush, where the mouse ray meets an
 * Area, and record it in the layout under that area's team. Enable and Disable switch placement
 * and show or hide the box container. The event's units are also kept in their own list, so Clear
 * can rebuild the layout from them and DeleteEvent can pull them out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places unit boxes on the team areas with the current brush and keeps the layout to play. The
/// computer units of a campaign level (the event) stay in the layout until DeleteEvent.
/// </summary>
public class Builder : MonoBehaviour
{
    private UnitLayout mLayout = new UnitLayout();
    private List<Unit> mEventUnits = new List<Unit>();

    private string mBrush = string.Empty;
    private bool mPlacing;
    private GameObject mBoxContainer;

    public UnitLayout CurrentUnitLayoutToPlay
    {
        get
        {
            return mLayout;
        }
    }

    void Awake()
    {
        mBoxContainer = new GameObject();
        mBoxContainer.name = "Boxes";
        mBoxContainer.transform.SetParent(transform);
    }

    void Update()
    {
        // One box per press: nothing happens while placement is off, with no brush, or on frames
        // where the left button did not go down.
        if (!mPlacing || mBrush == string.Empty || !Input.GetMouseButtonDown(0))
            return;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 1000f, Physics.DefaultRaycastLayers))
            return;

        Area area = hit.collider.GetComponent<Area>();
        if (area == null)
            return;

        // Red areas give team 1 and blue areas team 2, the numbers StartManager and UnitHandler
        // use.
        int team = area.team == Area.TEAM.RED ? 1 : 2;

        GameObject box = new GameObject();
        box.name = mBrush;
        box.AddComponent<UnitBoxTAG>();
        box.transform.SetParent(mBoxContainer.transform);
        box.transform.position = hit.point;
        box.transform.rotation = area.transform.rotation;

        mLayout.Add(new Unit(box, new UnitInfoWrapper(team, mBrush)));
        Debug.Log("Placed " + mBrush + " for team " + team + " at " + hit.point);
    }

    public void SetUnit(string unitPath)
    {
        mBrush = unitPath;
        Debug.Log("Brush: " + unitPath);
    }

    public void RemoveBrush()
    {
        mBrush = string.Empty;
    }

    public void Enable(bool newLevel)
    {
        mPlacing = true;
        mBoxContainer.SetActive(true);
        if (newLevel)
            Clear();
    }

    public void Disable()
    {
        mPlacing = false;
        RemoveBrush();
        mBoxContainer.SetActive(false);
    }

    /// <summary>
    /// Removes the player's boxes; the event's units stay in the layout.
    /// </summary>
    public void Clear()
    {
        foreach (Transform box in mBoxContainer.transform)
        {
            // Destroy takes effect at the end of the frame, so the loop still walks every child.
            Destroy(box.gameObject);
        }

        // A fresh layout is rebuilt with only the event units, so the player's units go with their
        // boxes.
        mLayout = new UnitLayout();
        foreach (Unit unit in mEventUnits)
        {
            mLayout.Add(unit);
        }
    }

    public void LoadEvent(List<Unit> computerUnits)
    {
        foreach (Unit unit in computerUnits)
        {
            mLayout.Add(unit);
        }
        // A second LoadEvent without DeleteEvent keeps the earlier units in both lists.
        mEventUnits.AddRange(computerUnits);
    }

    public void DeleteEvent()
    {
        foreach (Unit unit in mEventUnits)
        {
            mLayout.Remove(unit);
        }
        mEventUnits.Clear();
    }
}
