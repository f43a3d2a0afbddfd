using UnityEngine;

/// <summary>
/// Hides and locks the cursor while enabled.
/// </summary>
public class RemoveMouse : MonoBehaviour
{
    void OnEnable()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    void OnDisable()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
