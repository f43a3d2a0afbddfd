/*
 * Empty component with no behaviour; its presence on an object is all it adds.
 */
using UnityEngine;

public class EditorFirstTAG : MonoBehaviour {
}
