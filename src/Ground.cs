using UnityEngine;

/// <summary>
/// The ground strip under the bird; its collider, tagged Ground, ends a run.
/// </summary>
public class Ground : MonoBehaviour
{
}
