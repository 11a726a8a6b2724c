// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// The rope a Rope platform belongs to. The callers only hold a reference to it.
/// </summary>
public class RopeControl : MonoBehaviour
{
}
