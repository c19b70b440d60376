/*
 * A MonoBehaviour subclass with no members of its own; attaching it adds no behaviour.
 */
using UnityEngine;

public class AchievementListDialogViewController : MonoBehaviour
{
}
