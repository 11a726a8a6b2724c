/*
 * Empty MonoBehaviour base shared by the entity animation and visibility event relays.
 */
using UnityEngine;

public abstract class TalreLorEntityEvent : MonoBehaviour
{

}
