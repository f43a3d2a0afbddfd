/*
 * Checks UnitDatabase lookups by name, what a placed layout entry records about its unit, and that
 * YouAreAllFreeNow detaches unit objects from its parent but leaves other children in place.
 */
using System;
using UnityEngine;
using Xunit;

public class UnitToolsTests : Game
{
    [Fact]
    public void DatabaseFindsUnitByNameIgnoringCaseAndThrowsForUnknown()
    {
        UnitDatabase database = Host.Find("UnitDatabase").GetComponent<UnitDatabase>();
        // The lookup ignores case and returns the loaded prefab itself, so the same object is
        // expected.
        Assert.Same(Resources.Load("Units/Medieval/Knight"), database.GetUnit("kNIGHT").gameObject);
        // An unknown name throws a plain Exception whose message includes the requested name.
        Exception e = Assert.Throws<Exception>(() => database.GetUnit("Dragon"));
        Assert.Contains("Dragon", e.Message);
    }

    [Fact]
    public void PlacedUnitKeepsItsPositionTeamAndPath()
    {
        OpenSandbox();
        Place(0, Red[0]);
        Place(1, Blue[0]);
        var units = UnityEngine.Object.FindObjectOfType<Builder>().CurrentUnitLayoutToPlay.Units;
        Transform box = units[0].TempTransformObject;
        Vector3 placed = box.position;
        // The marker box is moved after placement, but RealPosition must keep the position from
        // the moment of placing.
        box.position += new Vector3(3, 0, 0);
        Assert.Equal(placed, units[0].RealPosition);
        Assert.Equal(1, units[0].TeamIndex);
        Assert.Equal("Units/Medieval/Peasant", units[0].LoadPath);
        // The blue unit gets team index 2 and faces the other way, with a yaw of 180 degrees.
        Assert.Equal(2, units[1].TeamIndex);
        Assert.Equal("Units/Medieval/Knight", units[1].LoadPath);
        Assert.Equal(180f, units[1].RealRotation.eulerAngles.y, 2);
    }

    [Fact]
    public void YouAreAllFreeNowFreesTheUnitsBelowIt()
    {
        GameObject army = new GameObject("Army");
        army.transform.position = new Vector3(5, 0, 0);
        // The unit is reparented with its world position kept, so after it is freed it must still
        // sit at (6, 0, 2) within 0.01.
        GameObject unit = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Units/Medieval/Peasant"), new Vector3(6, 0, 2), Quaternion.identity);
        unit.transform.SetParent(army.transform, true);
        GameObject flag = new GameObject("Flag");
        flag.transform.SetParent(army.transform);
        army.AddComponent<YouAreAllFreeNow>();
        Host.Frames(1);
        Assert.Null(unit.transform.parent);
        Assert.True(Vector3.Distance(new Vector3(6, 0, 2), unit.transform.position) < 0.01f);
        // The Flag has no unit components and must stay under the army.
        Assert.Same(army.transform, flag.transform.parent);
    }
}
