/*
 * Holds inspector-assigned references to a dialog and to Text fields for a message and free and
 * paid jewel labels and counts; Show and OnClickOkButton have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using MasterData;

/// <summary>
/// ゲームコンティニュー前に使用ジュエルを確認するダイアログ
/// </summary>
public class ConfirmJewelDialogViewController : MonoBehaviour
{
  [SerializeField]
  DialogComponent m_Dialog;

  [SerializeField]
  Text m_Message;

  [SerializeField]
  Text m_FreeJewelText;

  [SerializeField]
  Text m_PayJewelText;

  [SerializeField]
  Text m_FreeJewelCount;

  [SerializeField]
  Text m_PayJewelCount;

  public void Show()
  {

  }

  public void OnClickOkButton()
  {
  }
}
