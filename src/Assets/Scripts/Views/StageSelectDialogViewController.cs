/*
 * A MonoBehaviour subclass that declares no fields or methods of its own.
 */
using UnityEngine;

public class StageSelectDialogViewController : MonoBehaviour
{
}
