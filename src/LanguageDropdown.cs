/*
 * Empty component: Start and Update do nothing, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class LanguageDropdown : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
	    
	}
}
