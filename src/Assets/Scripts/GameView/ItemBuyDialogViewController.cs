/*
 * Runs the item purchase dialog shown before a game starts. Init fills the item slots with fixed
 * shop entries and puts one weighted random entry in slot 2. Show chooses the message by play
 * count and pushes the back key callback. On start, bought items are reported and the start
 * callback runs. On quit, the spent jewels are refunded, game record data is reloaded, and the
 * quit callback runs. SetBuyItem applies each bought item to the matching game view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyDialogViewController : MonoBehaviour
{

    [SerializeField] GameObject m_GameStartButton;
    [SerializeField] GameObject m_BackButton;

    [SerializeField] GameObject m_SetAlreadyObject;


    [SerializeField] ItemBuyObject[] m_ItemBuyObjects;

    [SerializeField] DialogComponent m_DialogComponent;

    [SerializeField] Text m_Message;

    System.Action m_CallbackGameStart;
    System.Action m_CallbackQuit;


    public void Init( System.Action callbackGameStart, System.Action callbackQuit )
    {
        m_CallbackGameStart = callbackGameStart;
        m_CallbackQuit = callbackQuit;

        MasterData.ShopData[] datas = MasterData.Shops.GetListForGameStartFix();
        for ( int i = 0; i < datas.Length; i++ )
        {
            // Fixed entries fill slots in list order, one per entry.
            m_ItemBuyObjects[i].Init( i, datas[i].gimic_id, datas[i].cost, datas[i].count, CallbackBuyItem );
        }

        int totalWeight = 0;
        int checkWeight = 0;
        datas = MasterData.Shops.GetListForGameStartRandom();

        for ( int i = 0; i < datas.Length; i++ )
        {
            totalWeight += datas[i].weight;
        }

        // Cumulative weight pick. With weights 10, 30 and 60, random 0-9 picks the first entry,
        // 10-39 the second and 40-99 the third.
        int random = UnityEngine.Random.Range( 0, totalWeight );
        for ( int i = 0; i < datas.Length; i++ )
        {
            checkWeight += datas[i].weight;
            if ( checkWeight > random )
            {
                // The random pick always goes into slot 2. It receives its index in the random
                // list, not the slot number.
                m_ItemBuyObjects[2].Init( i, datas[i].gimic_id, datas[i].cost, datas[i].count, CallbackBuyItem );
                break;
            }
        }
    }

    // ゲームスタートボタン初プレイゲージ利用
    public void AllSetFree()
    {
        for ( int i = 0; i < m_ItemBuyObjects.Length; i++ )
        {
            m_ItemBuyObjects[i].SetFree();
        }
    }

    public void Show()
    {
        m_DialogComponent.SetPosition(new Vector3( 0f, 0f,0f ));


        int playCount = Singleton<GameSystem>.Instance.GetUserRecordData().TotalPlayCount;
        // Fewer than three total plays shows the set-already object and the free message.
        if (playCount < 3) // 新しいアイテムが出る無料プレイ回数
        {
            m_SetAlreadyObject.SetActive( true );
            m_Message.text = MasterData.TextResources.GetByKey( "ITEM_BUY_DIALOG_FREE_MESSAGE" );
        }
        else
        {
            m_SetAlreadyObject.SetActive( false );
            m_Message.text = MasterData.TextResources.GetByKey( "ITEM_BUY_DIALOG_MESSAGE" );
        }
        m_Message.font = Singleton<ResourceManager>.Instance.GetFont();

        // バックキー
        Singleton<GameSystem>.Instance.PushBackKeyCallback( () =>
        {
            OnClickQuit();
        } );

        m_DialogComponent.Show();
    }


    public void InitForWebGL( System.Action callbackGameStart, System.Action callbackQuit )
    {
    }


    public void Hide()
    {
        m_DialogComponent.Hide();
    }

    public bool IsShow()
    {
        // Checks this GameObject's own active flag, not the dialog component's.
        return this.gameObject.activeSelf;
    }


    private void CallbackBuyItem(int index)
    {
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
        // The index is not used. Each click only plays a sound and adds one to the purchase
        // record.
        Singleton<GameSystem>.Instance.GetUserRecordData().AddBuyGimic();
    }

    public void SetBuyItem()
    {
        for ( int i = 0; i < m_ItemBuyObjects.Length; i++ )
        {
            // Only items marked as bought are applied. Each gimic kind goes to a different view.
            if ( m_ItemBuyObjects[i].IsBuy() )
            {
                int gimicId = m_ItemBuyObjects[i].GetGimicId();
                switch ( gimicId )
                {
                    // Buying a life increases it in GameSystem and rebuilds the life view so the
                    // change shows.
                    case (int)GIMIC_KIND.HEART_ADD:
                        Singleton<GameSystem>.Instance.BuyIncreaseLife();
                        Singleton<ViewControllerManager>.Instance.LifeViewController.Init();
                        break;
                    case (int)GIMIC_KIND.GUARD:
                        Singleton<ViewControllerManager>.Instance.MapGimicViewController.SetAddGuardPoint();
                        Singleton<ViewControllerManager>.Instance.MapGimicViewController.SetGuard( gimicId );
                        break;
                    case (int)GIMIC_KIND.BONUS:
                        Singleton<ViewControllerManager>.Instance.GimicSelectViewController.SetActiveBonusObject( true );
                        break;
                    default:
                        // Other kinds pass the bought count to the gimic selection view.
                        Singleton<ViewControllerManager>.Instance.GimicSelectViewController.SetBuyGimicObject( gimicId, m_ItemBuyObjects[i].GetCount() );
                        break;
                }
            }
        }
    }

    public void SetFreeItemForWebGL( System.Action callback )
    {
        for ( int i = 0; i < m_ItemBuyObjects.Length; i++ )
        {
            if ( m_ItemBuyObjects[i].IsBuy() )
            {
                // Called at most once, however many items are bought.
                CallbackGetFreeItemApi( callback );
                break;
            }
        }
    }


    public void GiveFreeJewel( System.Action callback)
    {
        CallbackGetFreeItemApi( callback );
    }

    private void CallbackGetFreeItemApi( System.Action callback )
    {

    }



    /**
     *  ゲームスタート
     */
    void GameStart()
    {
        Hide();

        //リアルタイムジェムの購入数を送信
        Singleton<GameCenterManager>.Instance.SendBuyGimicAchievement( Singleton<GameSystem>.Instance.GetUserRecordData().TotalCountBuyGimic );

        // Reports the jewels spent to start stage 1, then the total cost of the bought items, as
        // separate events.
        int jewel = Singleton<GameSystem>.Instance.CalcGameStartByStageId( 1 );
        Singleton<TapjoyManager>.Instance.Tracking( "use_jewel", "use_jewel-total", "game_start", string.Empty, "game_start", jewel, null, 0, null, 0 );

        int itemJewel = 0; 

        for ( int i = 0; i < m_ItemBuyObjects.Length; i++ )
        {
            if ( m_ItemBuyObjects[i].IsBuy() )
            {
                itemJewel += m_ItemBuyObjects[i].GetCost();
            }
        }
        Singleton<TapjoyManager>.Instance.Tracking( "use_jewel", "use_jewel-total", "item_set", string.Empty, "item_set", itemJewel, null, 0, null, 0 );

        if ( m_CallbackGameStart != null )
        {
            m_CallbackGameStart();
        }
    }


    public void OnClickGameStart()
    {
        // Tutorial plays do not add to the play count that Show uses for the free message.
        if (Singleton<GameSystem>.Instance.IsTutorial == false)
        {
            Singleton<GameSystem>.Instance.GetUserRecordData().AddPlayCount();
        }
        Singleton<SoundManager>.Instance.PlaySE(SOUNDLIST.SE_1_CLICK_BUTTON, 0.5f);
        GameStart();
    }

    /**
     *  閉じるボタン
     */
    public void OnClickQuit()
    {
        // Pops the back key callback that Show pushed.
        Singleton<GameSystem>.Instance.PopBackKeyCallback();
        Hide();

        Singleton<SoundManager>.Instance.PlaySE( SOUNDLIST.SE_2_CLICK_CLOSE, 0.5f );

        // ゲーム開始時に消費した、ジェル回収
        int recoverJewel = Singleton<GameSystem>.Instance.GetUseJewelBeforeGameStart();
        // Refunds the jewels taken before the game start and clears that amount, so a second quit
        // refunds nothing more.
        Singleton<GameSystem>.Instance.RecoverJewel( recoverJewel );
        Singleton<GameSystem>.Instance.ResetUseJewelBeforeGameStart();
        

        // 元に戻す
        Singleton<GameSystem>.Instance.LoadGameRecordData();

        if ( m_CallbackQuit != null )
        {
            m_CallbackQuit();
        }
    }

}
