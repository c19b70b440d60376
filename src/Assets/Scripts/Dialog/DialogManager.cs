/*
 * Holds one reference to each dialog view controller. Other code reaches a dialog through
 * Singleton<DialogManager>.Instance, as ContinueDialogViewController does with
 * MessageDialogViewController for network errors.
 */
using UnityEngine;

/// <summary>
/// Every field starts as null here. Each reference has to be assigned elsewhere before a caller
/// uses that dialog.
/// </summary>
public class DialogManager : Singleton<DialogManager>
{
	public PauseDialogViewController			PauseDialog = null;
	public ItemBuyDialogViewController			ItemBuyDialog = null;
	public ItemBuyDescriptionDialogViewController	ItemBuyDescriptionDialog = null;
	public ContinueDialogViewController			ContinueDialog = null;
	public ShowAdDialogViewController			ConfirmShowAdDialog = null;
	public MessageDialogViewController			MessageDialogViewController = null;
	public StageSelectDialogViewController		StageSelectDialog = null;
	public ChangeLanguageDialogViewController	ChangeLanguageDialog = null;
	public CreditDialogViewController			CreditDialog = null;
	public LoginBonusBoxDialogViewController		LoginBonusBoxDialog = null;
	public FreeJewelBonusBoxDialogViewController	FreeJewelBoxDialog = null;
	public AchievementBonusBoxDialogViewController	AchievementBonusBoxDialog = null;
	public HelpDialogViewController				HelpDialogViewController = null;
	public ReviewDialogViewController			ReviewDialogViewController = null;
	public TipDialogViewController				TipDialog = null;
	public PaymentDialogViewController			PaymentDialog = null;
	public PaymentDescriptionDialogViewController	PaymentDescriptionDialog = null;
	public AchievementListDialogViewController	AchievementListDialog = null;
	public ConfirmJewelDialogViewController		ConfirmJewelDialog = null;
	public DebugDialogViewController			DebugDialog = null;
}
