/*
 * Read-only record of one hit (weapon name, amount and position), stamped with Time.time when
 * constructed. It also serves as a comparer that orders events by that timestamp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions.Comparers;

public class DamageEvent :IComparer<DamageEvent> {

    private float mTimeStamp;
    private string mName;   //Weapon name
    private float mAmount;
    private Vector3 mPosition;

    private FloatComparer mComparer;

    public DamageEvent(string name, float amount, Vector3 position) {

        mName= name;
        mAmount= amount;
        mPosition= position;
        mTimeStamp= Time.time;
    }

    public float P_TimeStamp {
        get { return mTimeStamp; }
    }

    public string P_Name {
        get { return mName; }
    }

    public float P_Amount {
        get { return mAmount; }
    }

    public Vector3 P_Position {
        get { return mPosition; }
    }


    /// <summary>
    /// Orders oldest first: returns -1 when x is earlier, 1 when later and 0 for equal times; e.g.
    /// stamps 2.0 and 3.5 give -1.
    /// </summary>
    public int Compare(DamageEvent x, DamageEvent y)
    {
        if (x.P_TimeStamp > y.P_TimeStamp) {
            return 1;
        }
        if (x.P_TimeStamp < y.P_TimeStamp) {
            return -1;
        }
        return 0;
    }

    
}
