/*
 * Drives a cave-monster mini-game window. InitData stores the CaveMonsterInfo in `info`, which
 * nearly every method reads, so it must run before any button handler. It then loads the monster
 * avatar, lays out the cost and sword rows, and picks between the attack view and the
 * chest-selection view. Attack, mode switch, chest opening and claiming each go through
 * SmallGameProxy with success and error callbacks that re-enable the disabled buttons. Won rewards
 * fly into a list view that holds at most eight rows. After a computed delay, the window sends an
 * "update_cave_monster_info" notification.
 */
using SELSAVIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO.Net;

// Main content windows
[Register(typeof(SmallGameMediator))]
[ContentID("small_game_content")]
[RequireComponent(typeof(__RegisterMediator))]
public class SmallGame : GKContent
{
    #region Constants
    /// <summary>
    /// Seconds between successive reward fly effects. For three rewards, the stagger indices are 2,
    /// 1 and 0, so the waits are 0.3, 0.15 and 0 seconds. addRewardtoListView also uses this value
    /// to time its notification.
    /// </summary>
    private const float CLAIM_REWARD_SPACE = 0.15f;
    #endregion

    #region Components
    public UILabel lblHave;
    public UILabel lblTime;
    public UILabel lblTimeValue;
    public UILabel lblSwordCount;
    public UIButton btnMaxAttack;
    public UILabel lblMaxAttack;
    public UILabel lblCost;
    public UILabel lblCostVale;
    public UILabel lblRewards;
    public UISlider progressBar;
    public UILabel lblPercent;
    public UILabel lblFreeAttack;
    public GKListView listView;
    public SmallGameChest tempItem;
    public GameObject advanceModeBG;
    public GameObject contentGroup;
    public UIButton btnAttackMask;
    public TweenAlpha tweenAlphaBG;
    public TweenAlpha tweenAlphaBGAni;
    public TweenScale tweenScaleBGAni;
    public TweenPosition tweenPositionBGAni;
    public TweenAlpha tweenAlphaMonster;
    public GameObject goAdvanceRewards;
    public UILabel lblAdvanceTitle;
    public UILabel lblAdvanceAccept;
    public SmallGameChest[] advanceSmallGameChests;
    public GameObject goNormalRewards;
    public UILabel lblNormalTitle;
    public UILabel lblNormalTip;
    public UILabel lblNormalAccept;
    public SmallGameChest[] normalSmallGameChests;
    public Transform collectTarget;
    public UIHelpContent helpContent;
    public UIButton btnHelp;
    public GameObject indicator;
    public GameObject attackEffect;
    public GameObject _indicator;

    /// <summary>
    /// Gates playWalkAnimation. It is set in Awake, before a mode switch and by the first Claim
    /// callback. It is cleared once the walk plays, or when a switch or claim fails or is
    /// cancelled.
    /// </summary>
    private bool isPlayWalkAnimation;
    /// <summary>
    /// The instantiated avatar created by InitMonster; it is destroyed and replaced when the attack
    /// mode changes.
    /// </summary>
    private Monster monsterAvatar;
    private UIPanel contentPanel;
    /// <summary>
    /// The panel starting render queue last pushed onto the avatar's children by LateUpdate;
    /// InitMonster sets it to 0 for a new avatar.
    /// </summary>
    private int monsterRenderQueue;
    private CaveMonsterInfo info;
    /// <summary>
    /// Sprites of the attack effect with their positions as captured in Awake. playMonsterAttack
    /// jitters star_glow around these base positions, so offsets never accumulate between attacks.
    /// </summary>
    private UISprite[] attackEffectSprites;
    private Vector3[] attackEffectSpritesPos;
    /// <summary>
    /// Attack mode of the loaded avatar. Starting at -1 means the first InitMonster always loads
    /// one; the value is written inside the load callback.
    /// </summary>
    private int preMode = -1;

    #endregion

    #region Unity lifecircle
    public void Awake()
    {
        lblHave.text = I18n.T("common.youown");
        lblCost.text = I18n.T("smallgame.attack_cost");
        lblRewards.text = I18n.T("common.findcavereward");
        lblFreeAttack.text = I18n.T("smallgame.freeattack.tips");
        lblTime.text = I18n.T("smallgame.next_free_attack_time") + ":";

        // The list view pulls its row count and its cells from SmallGameItemList through these
        // delegates.
        listView.itemForRowAtIndexPath = GetItems;
        listView.numOfRows = GetTotal;

        isPlayWalkAnimation = true;

        contentPanel = contentGroup.GetComponent<UIPanel>();

        // A negative x scale mirrors the percent label horizontally in the Arabic build.
        if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
        {
            lblPercent.transform.localScale = new Vector3(-1, 1, 1);
        }

        attackEffectSprites = attackEffect.GetComponentsInChildren<UISprite>();
        int len = attackEffectSprites.Length;
        attackEffectSpritesPos = new Vector3[len];
        for (int i = 0; i < len; i++) {
            attackEffectSpritesPos[i] = attackEffectSprites[i].transform.localPosition;
        }
        
        InitHelpContent();
        
        // Resets both chest sets to closed, slot-indexed chests before any server data arrives.
        initRewards();
    }

    public void InitHelpContent()
    {
        // Replaces the prefab reference with a clone parented under this window. The clone starts
        // hidden, and its close callback brings back the help button that OnClickHelp hides.
        helpContent = Instantiate(helpContent);
        helpContent.transform.parent = transform;
        helpContent.transform.Reset();
        helpContent.transform.localPosition = new Vector3(300, -190, 0);
        helpContent.Hide();
        helpContent.SetAttr(I18n.T("dialogs.cavemonster.title"), I18n.T("smallgame.help.content"), () =>
        {
            btnHelp.gameObject.SetActive(true);
            helpContent.Hide();
        }, false);
    }

    /// <summary>
    /// Reloads the avatar only when attack mode differs from preMode. It requests animator 9 for
    /// mode 0 and 10 otherwise, showing a net indicator on _indicator while loading. A non-null
    /// result replaces the old avatar and is placed under tweenAlphaMonster. That parent's fade
    /// tween is what playWalkAnimation replays.
    /// </summary>
    protected void InitMonster()
    {
        if (preMode != info.api.attack_mode)
        {
            NetIndicatorManager.Instance.ShowIndicator("monster_level", new NetIndicatorVO
            {
                trigger = _indicator,
                POS = INDICATOR_POS.CUSTOM,
                Mask = false
            });
            MonsterProxy.Instance.loadAvatarAnimator(info.api.attack_mode == 0 ? 9 : 10, this, null, (GameObject obj) =>
            {
                NetIndicatorManager.Instance.HideIndicator("monster_level");
                if (obj != null)
                {
                    if (monsterAvatar != null)
                    {
                        DestroyImmediate(monsterAvatar.gameObject);
                    }
                    obj = Instantiate(obj);
                    obj.transform.parent = tweenAlphaMonster.transform;
                    obj.layer = LayerMask.NameToLayer("UI");// For graphics showing
                    obj.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                    // Advance mode places the avatar 40 units lower (-430 instead of -390).
                    obj.transform.localPosition = new Vector3(550, isAdvanceMode() ? -430 : -390, 0);
                    if (SELSAVIO.APP_VERSION.AppVersion.IS_ARABIC_VERSION)
                    {
                        // A negative x scale mirrors the avatar in the Arabic build, keeping the
                        // same 1.5 size.
                        obj.transform.localScale = new Vector3(-1.5f, 1.5f, 1.5f);
                    }
                    else
                    {
                        obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    }
                    obj.SetActive(false);
                    monsterAvatar = obj.GetComponent<Monster>();
                    // Clearing the cached queue makes LateUpdate reapply DepthAdjust to the new
                    // avatar's children on the next frame, unless the panel's starting queue is
                    // itself 0.
                    monsterRenderQueue = 0;
                    ShowMonsterAvatar();
                }
                preMode = info.api.attack_mode;
            });
        }
    }

    /// <summary>
    /// Hide the indicator in small monster content view.
    /// </summary>
    private void InitIndicator()
    {
        // Looks for an Indicator on this object or its children and deactivates it if found.
        Indicator indicator = gameObject.GetComponentInChildren<Indicator>();
        if (null != indicator)
        {
            if (indicator.gameObject.activeSelf)
            {
                indicator.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Keeps the 3D avatar drawn just above the NGUI content panel. This only happens when the
    /// panel's starting render queue changes. Each direct child of the avatar gets a DepthAdjust,
    /// added once and put on the UI layer, with renderQueue set to start + 1. For example, a start
    /// of 3000 gives 3001. Deeper descendants are not visited.
    /// </summary>
    public void LateUpdate()
    {
        if (monsterAvatar == null)
        {
            return;
        }

        int startingRenderQueue = contentPanel.startingRenderQueue;
        if (monsterRenderQueue != startingRenderQueue)
        {
            for (int i = 0, imax = monsterAvatar.transform.childCount; i < imax; ++i)
            {
                Transform t = monsterAvatar.transform.GetChild(i);

                DepthAdjust da = t.GetComponent<DepthAdjust>();
                if (da == null)
                {
                    t.gameObject.layer = LayerMask.NameToLayer("UI");// For graphics showing
                    da = t.gameObject.AddComponent<DepthAdjust>();
                    da.setorder = true;
                }

                da.renderQueue = startingRenderQueue + 1;
            }

            monsterRenderQueue = startingRenderQueue;
        }
    }

    /// <summary>
    /// Order matters. `info` must be assigned first, because every following step reads it. setMode
    /// decides which view is visible, and setRewards then fills the chests of that view.
    /// </summary>
    public void InitData(CaveMonsterInfo info)
    {
        this.info = info;

        InitIndicator();

        InitMonster();
        setSwordCount();
        setMaxAttackButton();
        setAttackButton();
        setPercent();

        setMode();
        setRewards();

        // The guard stops repeated InitData calls from stacking timers. The timer fires
        // immediately and then every second until UpdateCostSwordCount cancels it.
        if (!IsInvoking("UpdateCostSwordCount"))
        {
            InvokeRepeating("UpdateCostSwordCount", 0, 1);
        }
    }

    /// <summary>
    /// Ticks once per second. If an attack is free, it swaps the countdown for the free-attack
    /// label and stops ticking. A stopped timer restarts only on the next InitData. Otherwise it
    /// shows the time left until the next day, and at 1 second or less it stops and fetches monster
    /// info 1.2 seconds later.
    /// </summary>
    protected void UpdateCostSwordCount()
    {
        if (SmallGameProxy.Instance.isFree())
        {
            if (lblTime.gameObject.activeSelf)
            {
                lblTime.gameObject.SetActive(false);
                lblTimeValue.gameObject.SetActive(false);
            }

            if (!lblFreeAttack.gameObject.activeSelf)
            {
                lblFreeAttack.gameObject.SetActive(true);
                // While the background fade tween is still enabled (the walk-in is running), the
                // free label's fade waits 2 seconds; otherwise it starts at once.
                Invoke("playFreeAnimation", tweenAlphaBG.enabled ? 2 : 0);
            }

            CancelInvoke("UpdateCostSwordCount");
        }
        else
        {
            if (!lblTime.gameObject.activeSelf)
            {
                lblTime.gameObject.SetActive(true);
                lblTimeValue.gameObject.SetActive(true);
            }

            if (lblFreeAttack.gameObject.activeSelf)
            {
                lblFreeAttack.gameObject.SetActive(false);
            }

            int secondsToNextDay = Utils.getToNextDaySeconds();
            lblTimeValue.text = Formatter.FormatTime(secondsToNextDay, false);
            if (secondsToNextDay <= 1)
            {
                CancelInvoke("UpdateCostSwordCount");
                Invoke("GetMonsterInfo", 1.2f);
            }
        }
    }
    #endregion

    #region Battle
    /// <summary>
    /// Keys in each reward dictionary. "no" is the number sent to OpenChest. "slot_id" is the
    /// 1-based chest slot, and 0 means not yet opened, which setRewards and ClickSmallGameChest
    /// rely on.
    /// </summary>
    private const string dictKey_Number = "no";
    private const string dictKey_SlotID = "slot_id";
    #endregion

    #region ListView
    /// <summary>
    /// Row model for the list of collected rewards. AddSmallGameItemtoListview always sets both
    /// flags to true.
    /// </summary>
    class SmallGameItem
    {
        public int itemID;
        public int number;
        public int mode;
        public bool isOpen;
        public bool isCollected;
    }

    /// <summary>
    /// Newest reward first; AddSmallGameItemtoListview caps it at eight entries.
    /// </summary>
    List<SmallGameItem> SmallGameItemList = new List<SmallGameItem>();

    /// <summary>
    /// Reuses a dequeued cell of the template's type or creates one from tempItem. The cell is then
    /// cast to SmallGameChest, so tempItem cells must be SmallGameChest, and filled from the row at
    /// `index`.
    /// </summary>
    public IListItem GetItems(GKListView listView, int index)
    {
        ViewListItem item = (ViewListItem)listView.DequeueReusableItem(tempItem.Type);

        if (item == null)
            item = listView.CreateNewItem(tempItem) as ViewListItem;

        SmallGameChest view = (SmallGameChest)item;

        SmallGameItem entry = SmallGameItemList[index];
        view.setData(index, entry.itemID, entry.number, entry.mode, entry.isOpen, entry.isCollected);

        return item;
    }

    public int GetTotal(GKListView listView)
    {
        return SmallGameItemList.Count;
    }
    #endregion

    #region Events
    /// <summary>
    /// The button is disabled first so repeated taps do nothing until a dialog callback re-enables
    /// it. From advance mode, switching back is always offered. From normal mode, switching needs
    /// player state 5; without it, the payment dialog opens instead.
    /// </summary>
    public void OnSwichMaxAttackMode()
    {
        Utils.disabledButton(btnMaxAttack);
        if (isAdvanceMode())
        {
            SwitchMode();
        }
        else
        {
            if (isAdvanceModeActived())
            {
                SwitchMode();
            }
            else
            {
                showPaymentDialog();
            }
        }
    }

    public void OnSwitchAttackMode()
    {
        // A free attack costs 0 through consume(), so this check always passes while an attack is
        // free.
        if (info.api.swords >= consume())
        {
            OnAttackMonster();
        }
        else
        {
            ToasterProxy.Instance.ShowToaster(I18n.T("toaster.smallgame.noenergy"), "common_tanhao");
            OnOpenBuySword();
        }
    }

    public void OnOpenBuySword()
    {
        // The buy-sword window opens through delayShowBuySword after a 0.1 second Invoke.
        Invoke("delayShowBuySword", 0.1f);
    }

    protected void delayShowBuySword()
    {
        QuickWindow.instance.Show("getanduse_item_content", ItemProxy.Instance.getAddSwordItemData());
    }

    /// <summary>
    /// The mask stays disabled until the attack's rewards have flown in
    /// (SendNotificationAfterClaim) or the request fails. The `this != null` checks use Unity's
    /// destroyed-object comparison, because callbacks can arrive after the window is gone. The
    /// attack animation starts at once without waiting for the server.
    /// </summary>
    public void OnAttackMonster()
    {
        Utils.disabledButton(btnAttackMask);
        SmallGameProxy.Instance.Attack((Dictionary<string, int> receive) => {
            if (this != null && receive != null) {
                addRewardtoListView(receive, false);
            }
        }, (SELSAVIO.Net.ServerPacket.Error error) => {
            if (this != null) {
                Utils.enabledButton(btnAttackMask);
            }
        });
        playMonsterAttack();
    }

    /// <summary>
    /// Uses the accept button and chest group of the current mode; the button stays disabled until
    /// SendNotificationAfterClaim or the error callback. On success, the chest group is replaced by
    /// the list view and the rewards fly in as a claim. On error, the walk-in flag set by the first
    /// callback is cleared again.
    /// </summary>
    public void OnClaimReward()
    {
        UIButton accept = null;
        GameObject rewardsGroup = null;
        if (isAdvanceMode())
        {
            accept = lblAdvanceAccept.transform.parent.GetComponent<UIButton>();
            rewardsGroup = goAdvanceRewards;
        }
        else
        {
            accept = lblNormalAccept.transform.parent.GetComponent<UIButton>();
            rewardsGroup = goNormalRewards;
        }
        Utils.disabledButton(accept);
        SmallGameProxy.Instance.Claim(() => { 
            isPlayWalkAnimation = true;
        }, (Dictionary<string, int> receive) =>
        {
            if (this != null && receive != null) {
                rewardsGroup.SetActive(false);
                listView.transform.parent.gameObject.SetActive(true);
                btnMaxAttack.gameObject.SetActive(false);
                addRewardtoListView(receive, true);
            }
        }, (SELSAVIO.Net.ServerPacket.Error error)=>{
            if (this != null) {
                Utils.enabledButton(accept);
                isPlayWalkAnimation = false;
            }
        });
    }

    /// <summary>
    /// Ignored once claiming is already possible. Advance mode opens the first reward whose slot_id
    /// is 0; normal mode always uses rewards[0]. Slot and can_claim are written locally before the
    /// request, and the immediate notification redraws with that state. In advance mode, can_claim
    /// is set only when the picked item_id is -1; in normal mode, any pick sets it.
    /// </summary>
    public void ClickSmallGameChest(int index)
    {
        if (isCanClaim())
        {
            return;
        }

        Dictionary<string, int> reward = null;
        SmallGameChest chest = null;
        if (isAdvanceMode())
        {
            reward = info.api.rewards.Find((Dictionary<string, int> r) => { return r[dictKey_SlotID] == 0; });
            chest = advanceSmallGameChests[index];
        }
        else 
        {
            reward = info.api.rewards[0];
            chest = normalSmallGameChests[index];
        }
        chest.disableButton();
        reward[dictKey_SlotID] = index + 1;
        
        if(reward["item_id"] > 0){
            chest.playAnimation();
        }
        if (isAdvanceMode())
        {
            if (reward["item_id"] == -1)
            {
                info.api.can_claim = 1;
            }
        }
        else
        {
            info.api.can_claim = 1;
        }

        SmallGameProxy.Instance.OpenChest(reward[dictKey_Number], index + 1, ()=>{
            if(chest != null){
                chest.enableButton();
            }
        }, (SELSAVIO.Net.ServerPacket.Error error)=>{
            if(chest != null){
                chest.enableButton();
                reward[dictKey_SlotID] = 0;
                if (isAdvanceMode())
                {
                    if (reward["item_id"] == -1)
                    {
                        info.api.can_claim = 0;
                    }
                }
                else
                {
                    info.api.can_claim = 0;
                }
                SendUpdateMonsterInfoNotification();
            }
            GKAlert.Show(error.error_msg, string.Empty, GKClient.ALERT_LEVEL.NOTICE, 2, string.Empty, null, null, string.Empty, NGUIText.Alignment.Center);
        });
        SendUpdateMonsterInfoNotification();
    }

        
    public void OnClickHelp()
    {
        btnHelp.gameObject.SetActive(false);

        helpContent.Show();
    }
    #endregion

    #region SetViews
    /// <summary>
    /// Asks for confirmation and then requests the other mode: 0 when currently advance, otherwise
    /// 1. HideDialogIndicator is called before each `this == null` check because it accepts a
    /// destroyed window. On error 35013 the payment dialog opens; other errors show their message.
    /// Cancel re-enables the button and clears the walk-in flag.
    /// </summary>
    private void SwitchMode()
    {
        GKAlert.Show(I18n.T("alert.notice.smallgame.switchmode"), I18n.T("common.notice"), GKClient.ALERT_LEVEL.NOTICE, 6, I18n.T("common.confirm"), () =>
        {
            isPlayWalkAnimation = true;
          
            ShowDialogIndicator();
            SmallGameProxy.Instance.SwitchMode( isAdvanceMode() ? 0 : 1, () =>
            {
              
                HideDialogIndicator();
                if (this == null)return;
                Utils.enabledButton(btnMaxAttack);
            }, (SELSAVIO.Net.ServerPacket.Error error) =>
            {
                HideDialogIndicator();
                if (this == null)return;
                
                isPlayWalkAnimation = false;
                Utils.enabledButton(btnMaxAttack);
                if (error.error_no == 35013) {
                    showPaymentDialog();
                } else {
                    GKAlert.Show(error.error_msg, string.Empty, GKClient.ALERT_LEVEL.NOTICE, 2, string.Empty, null, null, string.Empty, NGUIText.Alignment.Center);
                }
            });
        }, () =>
        {
           
            HideDialogIndicator();
            if (this == null)return;
            
            Utils.enabledButton(btnMaxAttack);
            
            isPlayWalkAnimation = false;
           
        }, I18n.T("common.cancel"), NGUIText.Alignment.Center);
    }

    /// <summary>
    /// Confirming closes this window by its id before opening the payment view.
    /// </summary>
    private void showPaymentDialog()
    {
        GKAlert.Show(I18n.T("alert.notice.smallgame.maxattack"), I18n.T("common.notice"), GKClient.ALERT_LEVEL.NOTICE, 2, I18n.T("common.confirm"), () =>
        {
            GKFrameManager.Instance.Hide(window.id);
            Utils.ShowPaymentView(IAPViewTypeConstants.ANY);
        }, null, string.Empty, NGUIText.Alignment.Center);
    }

    /// <summary>
    /// The proxy receives the indicator show and hide methods as its callbacks.
    /// </summary>
    public void GetMonsterInfo()
    {
        SmallGameProxy.Instance.GetMonsterInfo(ShowDialogIndicator,HideDialogIndicator);
    }

    /// <summary>
    /// Lays the sword row out to the right of its background button: label, then icon, then count,
    /// 18 units apart. Take a button at x 0, a label width of 100, an icon of 40 and a count of 60.
    /// The label sits at 72, the icon at 140 and the count at 228. Background and collider become
    /// 316 wide, with the collider centered at 158 so it spans x 0 to 316 locally.
    /// </summary>
    private void setSwordCount()
    {
        Transform swordGroup = lblSwordCount.transform.parent;
        lblSwordCount.text = ExtraMethods.FormatWithComma(info.api.swords);

        Transform btnOfSwordCount = swordGroup.Find("button");
        Vector3 pos = lblHave.transform.localPosition;
        pos.x = btnOfSwordCount.localPosition.x + 22 + lblHave.width * 0.5f;
        lblHave.transform.localPosition = pos;

        Transform Icon = swordGroup.Find("ico");
        pos = Icon.localPosition;
        pos.x = lblHave.transform.localPosition.x + lblHave.width * 0.5f + 18;
        Icon.localPosition = pos;

        pos = lblSwordCount.transform.localPosition;
        pos.x = Icon.localPosition.x + Icon.GetComponent<UISprite>().width + 18 + lblSwordCount.width * 0.5f;
        lblSwordCount.transform.localPosition = pos;

        int maxBgWidth = lblHave.width + lblSwordCount.width + Icon.GetComponent<UISprite>().width + 58 * 2;
        btnOfSwordCount.GetComponent<UISprite>().width = maxBgWidth;
        BoxCollider boxCollider = btnOfSwordCount.GetComponent<BoxCollider>();
        Vector3 size = boxCollider.size;
        size.x = maxBgWidth;
        boxCollider.size = size;
        Vector3 center = boxCollider.center;
        center.x = size.x * 0.5f;
        boxCollider.center = center;
    }

    /// <summary>
    /// Advance mode shows a green button that returns to primary mode; normal mode shows a yellow
    /// max-attack button.
    /// </summary>
    private void setMaxAttackButton()
    {
        if (isAdvanceMode())
        {
            lblMaxAttack.text = I18n.T("common.back_primarymode");
            btnMaxAttack.normalSprite = "greenbtn";
        }
        else
        {
            lblMaxAttack.text = I18n.T("common.maxattack");
            btnMaxAttack.normalSprite = "yellowbtn";
        }
    }

    /// <summary>
    /// Mirrors setSwordCount but lays out leftward from the cost button: value, icon, then label.
    /// Take a button at x 0, a value width of 40, an icon of 30 and a label of 120. The value sits
    /// at -45, the icon at -83 and the label at -191. Only the background sprite is widened, to
    /// 306; no collider is adjusted.
    /// </summary>
    private void setAttackButton()
    {
        lblCostVale.text = ExtraMethods.FormatWithComma(consume());

        Transform parent = lblCostVale.transform.parent;
        Transform btnOfCost = parent.Find("button");
        Vector3 pos = lblCostVale.transform.localPosition;
        pos.x = btnOfCost.localPosition.x - 25 - lblCostVale.width * 0.5f;
        lblCostVale.transform.localPosition = pos;

        Transform Icon = parent.Find("Sprite");
        pos = Icon.localPosition;
        pos.x = lblCostVale.transform.localPosition.x - lblCostVale.width * 0.5f - 18;
        Icon.localPosition = pos;

        pos = lblCost.transform.localPosition;
        pos.x = Icon.localPosition.x - Icon.GetComponent<UISprite>().width - 18 - lblCost.width * 0.5f;
        lblCost.transform.localPosition = pos;

        int maxBgWidth = lblCostVale.width + Icon.GetComponent<UISprite>().width + lblCost.width + 58 * 2;
        btnOfCost.GetComponent<UISprite>().width = maxBgWidth;
        
    }

    /// <summary>
    /// An empty reward list means the attack phase: walk-in, list view and max-attack button.
    /// Otherwise the chest phase hides contentGroup and shows the current mode's chests. The claim
    /// button is sized to its label plus 40, at least 256, and is visible only when can_claim is 1.
    /// </summary>
    private void setMode()
    {
        advanceModeBG.SetActive(isAdvanceMode());

        if (isCanAttackMonster())
        {
            playWalkAnimation();
            goAdvanceRewards.SetActive(false);
            goNormalRewards.SetActive(false);
            listView.transform.parent.gameObject.SetActive(true);
            btnMaxAttack.gameObject.SetActive(true);
        }
        else
        {
            if (isAdvanceMode())
            {
                contentGroup.SetActive(false);
                goAdvanceRewards.SetActive(true);
                goNormalRewards.SetActive(false);

                lblAdvanceTitle.text = I18n.T("smallgame.advancemode.selectchest.title");
                lblAdvanceAccept.text = I18n.T("common.claim");

                int btnWidth = lblAdvanceAccept.width + 40;
                if (btnWidth < 256)
                {
                    btnWidth = 256;
                }
                lblAdvanceAccept.transform.parent.GetComponent<UISprite>().width = btnWidth;
                lblAdvanceAccept.transform.parent.gameObject.SetActive(isCanClaim());
                listView.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                contentGroup.SetActive(false);
                goAdvanceRewards.SetActive(false);
                goNormalRewards.SetActive(true);

                lblNormalTitle.text = I18n.T("smallgame.primarymode.selectchest.title");
                lblNormalTip.text = I18n.T("smallgame.primarymode.selectchest.tip");
                lblNormalAccept.text = I18n.T("common.claim");

                int btnWidth = lblNormalAccept.width + 40;
                if (btnWidth < 256)
                {
                    btnWidth = 256;
                }
                lblNormalAccept.transform.parent.GetComponent<UISprite>().width = btnWidth;
                lblNormalAccept.transform.parent.gameObject.SetActive(isCanClaim());
                listView.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A UISlider value is 0 to 1. The label multiplies by 100 with default float formatting, so
    /// 0.5 shows "50%" and 0.333 shows "33.3%".
    /// </summary>
    private void setPercent()
    {
        progressBar.value = info.hpPercent;

        lblPercent.text = (info.hpPercent * 100) + "%";
    }

    private void setPrimaryRewards()
    {


    }

    /// <summary>
    /// Normal chests are initialised with mode 0 and advance chests with mode 1; each is given its
    /// array index.
    /// </summary>
    private void initRewards()
    {
        initNormalRewards();
        initAdvanceRewards();
    }

    private void initNormalRewards()
    {
        int index = 0;
        foreach (SmallGameChest chest in normalSmallGameChests)
        {
            chest.initData(index ++, 0);
        }
    }

    private void initAdvanceRewards()
    {
        int index = 0;
        foreach (SmallGameChest chest in advanceSmallGameChests)
        {
            chest.initData(index++, 1);
        }
    }

    /// <summary>
    /// Delay before the avatar reappears after the walk-in tweens start.
    /// </summary>
    private const float walkAniSeconds = 1.85f;

    /// <summary>
    /// Places the server rewards into the current mode's chests. An opened reward (slot_id &gt; 0)
    /// goes to chest slot_id - 1 with both flags true. Unopened rewards fill the remaining chests
    /// in order. They are shown with their item when claiming is possible, and reset to closed
    /// otherwise. With an empty or null list, the chests are left unchanged.
    /// </summary>
    private void setRewards()
    {
        if (info.api.rewards != null && info.api.rewards.Count > 0)
        {
            if (isAdvanceMode())
            {
                List<int> slotValues = new List<int> ();
                int slotCount = info.api.rewards.Count;
                int maxSlotId = -1;
                int index = 0;
                for (int i = 0; i < slotCount; i++)
                {
                    var reward = info.api.rewards[i];
                    int slotid = reward[dictKey_SlotID];
                    if (slotid > 0)
                    {
                        maxSlotId = slotid - 1;
                        slotValues.Add(maxSlotId);
                        advanceSmallGameChests[maxSlotId].setData(maxSlotId, reward["item_id"], reward["item_num"], info.api.attack_mode, true, true);
                    }
                    else
                    {
                        // Skips slots taken by opened rewards listed earlier. For slot_ids [2, 0,
                        // 0], the first reward fills chest 1, the second chest 0, and the third
                        // skips 1 and fills chest 2.
                        while (slotValues.Contains(index))
                        {
                            index++;
                        }

                        if (isCanClaim())
                        {
                            advanceSmallGameChests[index].setData(index, reward["item_id"], reward["item_num"], info.api.attack_mode, true, false);
                        }
                        else
                        {
                            advanceSmallGameChests[index].initData(index, info.api.attack_mode);
                        }
                        index++;
                    }
                }
            }
            else
            {
                int maxSlotId = -1;
                int index = 0;

                int count = info.api.rewards.Count;

                for (int i = 0; i < count; i++) {
                    Dictionary <string, int> reward = info.api.rewards [i];
                    int slotid = reward [dictKey_SlotID];
                    if (slotid > 0) {
                        maxSlotId = slotid - 1;
                        normalSmallGameChests [maxSlotId].setData (maxSlotId, reward ["item_id"], reward ["item_num"], info.api.attack_mode, true, true);
                    } else {
                        // This path only skips the most recently opened slot. For slot_ids [2, 0,
                        // 0], maxSlotId is 1, so the unopened rewards land in chests 0 and 2.
                        if (index == maxSlotId) {
                            index++;
                        }
                        if (isCanClaim ()) {
                            normalSmallGameChests [index].setData (index, reward ["item_id"], reward ["item_num"], info.api.attack_mode, true, false);
                        } else {
                            normalSmallGameChests [index].initData (index, info.api.attack_mode);
                        }
                        index++;
                    }
                }
            }
        }

    }

    #endregion

    #region animation
    /// <summary>
    /// Runs once per setting of isPlayWalkAnimation. It replays the four background tweens and the
    /// monster fade, and re-activates contentGroup, which the chest phase hides. The avatar is
    /// hidden until walkAniSeconds have passed.
    /// </summary>
    private void playWalkAnimation()
    {
        if (!isPlayWalkAnimation)
        {
            return;
        }

        tweenAlphaBG.ResetToBeginning();
        tweenAlphaBG.Play();

        tweenAlphaBGAni.ResetToBeginning();
        tweenAlphaBGAni.Play();

        tweenScaleBGAni.ResetToBeginning();
        tweenScaleBGAni.Play();

        tweenPositionBGAni.ResetToBeginning();
        tweenPositionBGAni.Play();
        if (!contentGroup.activeSelf)
        {
            contentGroup.SetActive(true);
        }

        tweenAlphaMonster.ResetToBeginning();
        tweenAlphaMonster.Play();

        HideMonsterAvatar();
        Invoke("ShowMonsterAvatar", walkAniSeconds);
        isPlayWalkAnimation = false;
    }

    protected void ShowMonsterAvatar()
    {
        if (monsterAvatar == null)
        {
            return;
        }
        monsterAvatar.gameObject.SetActive(true);
    }
    
    private void HideMonsterAvatar()
    {
        if (monsterAvatar == null)
        {
            return;
        }
        
        monsterAvatar.gameObject.SetActive(false);
    }

    protected void playFreeAnimation()
    {
        TweenAlpha tweenAlpha = lblFreeAttack.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.Play();
    }

    /// <summary>
    /// Returns the avatar to idle; playMonsterAttack schedules this 0.8 seconds after its attack
    /// trigger.
    /// </summary>
    protected void playMonsterStandard()
    {
        if (monsterAvatar == null)
        {
            return;
        }
        monsterAvatar.animator.SetTrigger("idle");
    }

    /// <summary>
    /// Does nothing, the effect included, when no avatar is loaded. Each star_glow is randomly
    /// offset from its Awake position. The integer Range overloads exclude the maximum, so offsets
    /// run -16..15 horizontally and -10..9 vertically. It is also scaled 1 to 1.5 and rotated by up
    /// to ±30 degrees before its fade replays. Other sprites are tilted between -20 and -9 degrees
    /// and replay their height tween. The effect hides after 0.7 seconds.
    /// </summary>
    private void playMonsterAttack()
    {
        if (monsterAvatar == null)
        {
            return;
        }
        monsterAvatar.animator.SetTrigger("attack");
        Invoke("playMonsterStandard", 0.8f);

        attackEffect.SetActive(true);
        for (int i = 0; i < attackEffectSprites.Length; i++) {
            Transform tf = attackEffectSprites[i].transform;
            if (attackEffectSprites[i].gameObject.name == "star_glow") {
                float across = UnityEngine.Random.Range (-16, 16);
                float vertical = UnityEngine.Random.Range (-10, 10);
                float scale = UnityEngine.Random.Range (1.0f, 1.5f);
                float rotation = UnityEngine.Random.Range (-30f, 30f);
                tf.localPosition = attackEffectSpritesPos [i] + new Vector3 (across, vertical, 0);
                tf.localScale = new Vector3 (scale, scale, 1);
                tf.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
                TweenAlpha tweenAlpha = tf.GetComponent<TweenAlpha> ();
                tweenAlpha.ResetToBeginning ();
                tweenAlpha.Play ();
            } else {
                float rotation = UnityEngine.Random.Range (-20f, -9f);
                tf.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotation));
                TweenHeight tweenHeight = tf.GetComponent<TweenHeight> ();
                tweenHeight.ResetToBeginning ();
                tweenHeight.Play ();
            }
        }
        Invoke("hideAttackEffect", 0.7f);
    }
    
    protected void hideAttackEffect()
    {
        attackEffect.SetActive(false);
    }

    #endregion

    #region Date

    /// <summary>
    /// Mode 1 is advance; every other value is treated as normal.
    /// </summary>
    private bool isAdvanceMode()
    {
        return info.api.attack_mode == 1;
    }

    /// <summary>
    /// Pending rewards (a non-empty list) mean the chest phase; otherwise the monster can be
    /// attacked.
    /// </summary>
    private bool isCanAttackMonster()
    {
        return info.api.rewards == null || info.api.rewards.Count == 0;
    }

    /// <summary>
    /// Player state 5 allows switching into advance mode without the payment dialog.
    /// </summary>
    private bool isAdvanceModeActived()
    {
        return PlayerProxy.Instance.playerVO.states.Contains(5);
    }

    private bool isCanClaim()
    {
        return info.api.can_claim == 1;
    }

    /// <summary>
    /// Free attacks cost 0; otherwise advance mode costs ten times the base, for example a CONSUME
    /// of 5 becomes 50.
    /// </summary>
    private int consume()
    {
        if (SmallGameProxy.Instance.isFree())
        {
            return 0;
        }
        else
        {
            return (isAdvanceMode() ? info.gds.CONSUME * 10 : info.gds.CONSUME);
        }
    }

    /// <summary>
    /// `receive` maps item id strings to counts. For a claim, start positions come from chests
    /// whose itemID matches a key, in dictionary order. The fly camera size is 7 for attacks, 8 for
    /// advance claims and 6 for normal claims. Stagger indices count down, so the last entry flies
    /// first.
    /// </summary>
    private void addRewardtoListView(Dictionary<string, int> receive, bool isClaim)
    {
        List<Vector3> resPos = new List<Vector3>();
        if (isClaim)
        {
            SmallGameChest[] chests = null;
            if (isAdvanceMode())
            {
                chests = advanceSmallGameChests;
            }
            else
            {
                chests = normalSmallGameChests;
            }
            foreach (KeyValuePair<string, int> pair in receive) {
                int itemId = Convert.ToInt32(pair.Key);
                foreach (SmallGameChest chest in chests)
                {
                    if (chest.itemID == itemId)
                    {
                        resPos.Add(chest.transform.position);
                    }
                }
            }
        }
        else
        {
            resPos.Add(Vector3.zero);
        }

        float orthographicSize = 7;
        if (isClaim)
        {
            orthographicSize = isAdvanceMode() ? 8 : 6;
        }

        int totalCount = receive.Count - 1;
        int index = 0;
        foreach (KeyValuePair<string, int> pair in receive) {
            int itemId = Convert.ToInt32(pair.Key);
            // When the rewards come from an attack, resPos holds a single Vector3.zero that every
            // fly effect starts from.
            StartCoroutine(AddSmallGameItemtoListview(itemId, pair.Value, totalCount - index, resPos[isClaim ? index : 0], orthographicSize));
            index++;
        }
        
        // For a claim, the wait is the stagger span plus 1.2 seconds in advance mode or 1 second
        // in normal; three normal-mode rewards give 0.3 + 1 = 1.3 seconds. For an attack, the wait
        // is 0.85 seconds in the attack phase and 1.2 otherwise.
        float seconds = isClaim ? CLAIM_REWARD_SPACE * (index - 1) + (isAdvanceMode() ? 1.2f : 1f) : (isCanAttackMonster() ? 0.85f : 1.2f);
        StartCoroutine(SendNotificationAfterClaim(isClaim, seconds));
    }

    /// <summary>
    /// Waits its stagger slot, then asks for the item icon and starts the fly effect toward
    /// collectTarget. It then waits for 1.2 times the fly duration plus 0.1 seconds. Finally it
    /// inserts the row at the top. When eight rows already exist, the row at index 7 is removed and
    /// reused, so the list never exceeds eight.
    /// </summary>
    private IEnumerator AddSmallGameItemtoListview(int itemID, int number, int index, Vector3 resPos, float orthographicSize)
    {
        yield return new WaitForSeconds(CLAIM_REWARD_SPACE * index);
        Texture2D texture = null;
        string itemName = ItemProxy.Instance.getItemIconName(itemID);

        if (!string.IsNullOrEmpty(itemName))
        {
            ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(itemName), (Texture2D receive) => {
                texture = receive;
            });
        }
        Utils.collectionItems(resPos, collectTarget.position, texture, number, orthographicSize);

        float duration = FlyEffect.getDuration(resPos, collectTarget.position) * 1.2f + 0.1f;
        yield return new WaitForSeconds(duration);

        SmallGameItem item = null;
        if (SmallGameItemList.Count < 8) {
            item = new SmallGameItem ();
        } else {
            item = SmallGameItemList [7];
            SmallGameItemList.RemoveAt(7);
        }
        item.itemID = itemID;
        item.number = number;
        item.mode = info.api.attack_mode;
        item.isOpen = true;
        item.isCollected = true;

        SmallGameItemList.Insert(0, item);
        listView.ReloadData();
    }

    /// <summary>
    /// After the delay, notifies the rest of the game. For a claim, the current mode's chests are
    /// reset to closed and the accept button is re-enabled; the mode is read at this point, not
    /// when the claim started. For an attack, the attack mask is re-enabled.
    /// </summary>
    private IEnumerator SendNotificationAfterClaim(bool isClaim, float seconds)
    {
        yield return new WaitForSeconds(seconds);

        SendUpdateMonsterInfoNotification();

        if (isClaim)
        {
            UIButton accept = null;
            if (isAdvanceMode())
            {
                accept = lblAdvanceAccept.transform.parent.GetComponent<UIButton>();
                initAdvanceRewards();
            }
            else
            {
                accept = lblNormalAccept.transform.parent.GetComponent<UIButton>();
                initNormalRewards();
            }
            Utils.enabledButton(accept);
        }
        else
        {
            Utils.enabledButton(btnAttackMask);
        }
    }

    protected void SendUpdateMonsterInfoNotification()
    {
        Facade.Instance.SendNotification(new DefaultNotication("update_cave_monster_info"));
    }
    
    /// <summary>
    /// Passes a null root and indicator when the window has been destroyed, so proxy callbacks can
    /// call it safely. HideDialogIndicator uses the same "SMALLGAME_INDICATOR" key.
    /// </summary>
    public void ShowDialogIndicator()
    {
        GameObject root = null;
        GameObject indicator = null;
        if (this != null)
        {
            root = gameObject;
            indicator = this.indicator;
        }
        NetIndicatorManager.Instance.ShowCustomIndicator("SMALLGAME_INDICATOR", root, indicator);
    }
    
    public void HideDialogIndicator()
    {
        GameObject root = null;
        if (this != null)
        {
            root = gameObject;
        }
        NetIndicatorManager.Instance.HideCustomIndicator("SMALLGAME_INDICATOR", root);
    }

    #endregion
}
