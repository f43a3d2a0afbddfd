using UnityEngine;

/// <summary>
/// The team neon materials, on the object tagged "MaterialHandler".
/// </summary>
public class MaterialHandler : MonoBehaviour
{
    public Material RedNeon;
    public Material BlueNeon;
}
