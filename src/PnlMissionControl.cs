/*
 * Runs the mission list page: on Start it fetches the mission list from the server as MessagePack
 * and deserializes it into missionDataPack. A coroutine then builds the widgets for the current
 * tab, loading each reward icon into a cache before instantiating the widget, and a second
 * coroutine counts down the daily tab's remaining time. Tab badges are refreshed from the same
 * data after each fetch. Switching tabs clears and rebuilds the list, while claiming a reward
 * shows a dialog, clears the list and fetches the data again, which rebuilds the list and badges
 * when the response arrives.
 */
using System.Collections;
using System.Collections.Generic;
using GameDevWare.Serialization;
using System.IO;
using UnityEngine;
using System.Linq;

public class PnlMissionControl : PageBaseControl
{
    /// <summary>
    /// Enum values double as indices into toggleButton and badgeLabels, so those arrays must follow
    /// this order.
    /// </summary>
    public enum MISSION_TYPE
    {
        DAILY,          // デイリー
        ACHIEVEMENT,    // 実績
        EVENT,          // イベント
    };

    [SerializeField]
    private GameObject missionObj;

    [SerializeField]
    private UIScrollView listScrollView;

    [SerializeField]
    private UIToggle[] toggleButton;

    [SerializeField]
    private UIPanel scrollViewPanel;

    [SerializeField]
    private UISprite scrollBarBg;

    [SerializeField]
    private UISprite scrollBar;

    [SerializeField]
    private GameObject dailyMissionLeftTimeObject;

    [SerializeField]
    private UILabel dailyMissionLeftTimeLabel;

    [SerializeField]
    private UILabel[] badgeLabels;

    [SerializeField]
    private GameObject lblNoMissionsObject;

    /// <summary>
    /// Starts as DAILY, the first enum value, so the first load shows the daily list.
    /// </summary>
    public MISSION_TYPE missionType { get; private set; }

    private MissionDataPack missionDataPack;

    /// <summary>
    /// Keyed by icon asset name and kept for the page's lifetime, so rebuilds after tab switches or
    /// refetches do not load the same icon twice.
    /// </summary>
    private Dictionary<string, Texture> iconTextureDic = new Dictionary<string, Texture>();

    private Coroutine dailyMissionCountDownCoroutin;

    /// <summary>
    /// Held so MissionListView can stop a running build before starting another, keeping at most
    /// one build coroutine active.
    /// </summary>
    private Coroutine missionListViewCoroutine;

    public override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        init();
        // Registers the return handler by method name for the Android back button; OnClickReturn
        // pops it.
        AndroidBackButtonMgr.self.Push(this,  "OnClickReturn");
        dailyMissionCountDownCoroutin = null;
        LoadMissionData();
        PnlLoading.self.LoadEnd();
    }

    private void OnDestroy()
    {
		if (DownLoadManager.self) {
			DownLoadManager.ResetDic ();
		}
        destroy();
    }

    public void OnClickReturn()
    {
        AndroidBackButtonMgr.self.Pop();
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);
        PageManager.LoadPage(PageManager.Pages.MyPage);
    }

    private void LoadMissionData()
    {
        // The msgpack query asks for a MessagePack body, which the success callback deserializes.
        var url = UserConfig.html_base + ConnectConfig.apiUrl[ConnectConfig.ApiType.MISSION_GET_LIST] + "?msgpack=1";

        HttpClient.Get(url, (www) =>
        {
            // The whole pack is replaced, then the list and badges are rebuilt from it; any
            // request failure goes to the error scene instead.
            missionDataPack = (MissionDataPack)GameDevWare.Serialization.MsgPack.Deserialize(typeof(MissionDataPack), new MemoryStream(www.bytes));
            MissionListView();
            UpdateBadge();
        },
        (www) =>
        {
            ErrorSceneManager.GotoErrorScene();
        });

    }

    private void MissionListView()
    {
        // Widgets already added by a stopped build stay in the grid unless MissionListDelete
        // removes them.
        if (missionListViewCoroutine != null)
        {
            StopCoroutine(missionListViewCoroutine);
        }
        missionListViewCoroutine = StartCoroutine(MissionListViewTask());
    }

    private IEnumerator MissionListViewTask()
    {
        // Waiting one frame lets Destroy calls made this frame by MissionListDelete take effect
        // before new widgets are added.
        yield return null;
        var missionList = new List<MissionListData>();
        switch (missionType)
        {
            // Daily and event lists hide status 2 entries; the achievement list keeps them but
            // moves them to the end, so statuses 2, 1, 0 become 1, 0, 2.
            case MISSION_TYPE.DAILY:
                missionList = missionDataPack.data.missionList
                    .Where(x => x.status != 2)
                    .ToList();
                break;
            case MISSION_TYPE.ACHIEVEMENT:
                var achievementList = missionDataPack.data.achievementInfo
                    .ToMissionDataFormat();
                missionList = new List<MissionListData>();
                missionList.AddRange(achievementList.Where(x => x.status != 2));
                missionList.AddRange(achievementList.Where(x => x.status == 2));
                break;
            case MISSION_TYPE.EVENT:
                missionList = missionDataPack.data.eventList
                    .Where(x => x.status != 2)
                    .ToList();
                break;
        }

        var gridMission = listScrollView.GetComponentInChildren<UIGrid>();

        for (int i = 0; i < missionList.Count; i++)
        {
            var missionData = missionList[i];

            string assetName = AssetNameManager.GetIconAssetName(missionData.item_category, missionData.item_id, AssetNameManager.Size.S);

            if(!iconTextureDic.ContainsKey(assetName))
            {
                // The loop waits for the asset load before instantiating, and the callback fills
                // the cache that the widget's Init reads.
                yield return AssetBundleManager.Instance.LoadAssetAsyncCoroutine<Texture>(AssetBundleNameConverter.GetAssetName(assetName, AssetBundleNameConverter.ASSETTYPE.ICON), (texture) =>
                    {
                        iconTextureDic[assetName] = texture;
                    });
            }

            GameObject instanceMission = Instantiate(missionObj) as GameObject;

            gridMission.AddChild(instanceMission.transform);
            instanceMission.transform.localScale = Vector3.one;
            instanceMission.GetComponent<WgtMission>().Init(missionData, iconTextureDic[assetName], OnClickGetReward, this);
        }
        listScrollView.ResetPosition();
        listScrollView.GetComponentInParent<UIScrollView>().ResetPosition();

        dailyMissionLeftTimeObject.SetActive(missionType == MISSION_TYPE.DAILY);
        if (missionType == MISSION_TYPE.DAILY)
        {
            if (dailyMissionCountDownCoroutin != null)
            {
                StopCoroutine(dailyMissionCountDownCoroutin);
            }
            // At 14:30 this gives 3600 × (24 − 14) − 60 × 30 = 34200 seconds, the time left until
            // local midnight; the seconds of the current minute are not subtracted.
            var date = System.DateTime.Now;
            dailyMissionCountDownCoroutin = StartCoroutine(CountDownDailyMissionLeftTimeTask(60 * 60 * (24 - date.Hour) - 60 * date.Minute));
            // The daily tab pushes the list down to make room for the countdown label; the scroll
            // bar background then copies the same offset.
            scrollViewPanel.topAnchor.absolute = -70;
        }
        else
        {
            if (dailyMissionCountDownCoroutin != null)
            {
                StopCoroutine(dailyMissionCountDownCoroutin);
                dailyMissionCountDownCoroutin = null;
            }
            scrollViewPanel.topAnchor.absolute = -16;
        }
        scrollBarBg.topAnchor.absolute = scrollViewPanel.topAnchor.absolute;
        scrollBar.height = scrollBarBg.height;

        // The empty-list message appears only on the event tab when nothing is shown.
        lblNoMissionsObject.SetActive(missionType == MISSION_TYPE.EVENT && missionList.Count <= 0);
    }

    // 表示用のリストを綺麗にする
    private void MissionListDelete()
    {
        GameObject clone = listScrollView.GetComponentInChildren<UIGrid>().gameObject;
        GameObject panel = listScrollView.gameObject;
        
        // Children are copied into a list first because their parent changes below, which would
        // alter the collection being enumerated.
        List<Transform> childObj = new List<Transform>();
        foreach (Transform child in clone.transform)
        {
            childObj.Add(child);
        }

        for (int i = 0; i < childObj.Count; i++)
        {
            //親子関係を外してからデストロイ
            childObj[i].parent = panel.transform;
            // Destroy takes effect only later in the frame, so each child is detached first to
            // leave the grid empty at once.
            Destroy(childObj[i].gameObject);
        }
    }

    /// <summary>
    /// Redraws the label about once per second and subtracts one each pass; 34200 shows 9 hours 30
    /// minutes in white, and below 3600 the hours part is dropped and the text turns yellow. At
    /// zero the loop ends and the last text stays.
    /// </summary>
    private IEnumerator CountDownDailyMissionLeftTimeTask(float leftSeconds)
    {
        while (leftSeconds > 0)
        {
            var leftHours = Mathf.Floor(leftSeconds / 3600);
            var leftHoursString = leftHours > 0 ? leftHours + "時間" : string.Empty;
            dailyMissionLeftTimeLabel.text = string.Format("デイリーミッション残り時間 :{0}{1}分", leftHoursString, Mathf.Floor(leftSeconds % 3600 / 60));
            dailyMissionLeftTimeLabel.color = leftHours > 0 ? Color.white : Color.yellow;
            yield return new WaitForSeconds(1.0f);
            leftSeconds--;
        }
    }

    // 件数が1以上ならバッジをつける
    private void UpdateBadge()
    {
        // Daily and event tabs count status 1 entries, while the achievement tab uses the
        // server-provided badge count; a zero count hides the badge's parent object.
        var count = 0;

        for (int i = 0; i < badgeLabels.Length; i++)
        {
            // The label index is cast to the tab enum, so the first three labels map to daily,
            // achievement and event in that order.
            switch ((MISSION_TYPE)i)
            {
                case MISSION_TYPE.DAILY:
                    count = missionDataPack.data.missionList.Count(x => x.status == 1);
                    break;
                case MISSION_TYPE.ACHIEVEMENT:
                    count = missionDataPack.data.achievementInfo.badge;
                    break;
                case MISSION_TYPE.EVENT:
                    count = missionDataPack.data.eventList.Count(x => x.status == 1);
                    break;
            }

            badgeLabels[i].transform.parent.gameObject.SetActive(count > 0);
            badgeLabels[i].text = count.ToString();
        }
    }

    /// <summary>
    /// The tapped object is matched to a toggle by name, and only a toggle that is now on counts;
    /// tapping the current tab plays the sound but does not rebuild.
    /// </summary>
    public void OnChangeTab(GameObject obj)
    {
        SoundManager.Instance.PlaySE(SoundConfig.SE_Type.OK, false, 1.0f);
        for (int i = 0; i < toggleButton.Length; i++)
        {
            // 押したボタンを探す
            if (toggleButton[i].name == obj.name && toggleButton[i].value)
            {
                // 現在のタブと違う時のみ実行
                if (missionType != (MISSION_TYPE)i)
                {
                    missionType = (MISSION_TYPE)i;
                    MissionListDelete();
                    MissionListView();
                }

                missionType = (MISSION_TYPE)i;
                break;
            }
        }
    }

    /// <summary>
    /// Category 5 takes its card ID and name from the reward params and uses a different message;
    /// reward type 4 passes item_id as the card ID; all other rewards show a receipt dialog with
    /// item_id. The dialog opens before the list is cleared and refetched.
    /// </summary>
    public void OnClickGetReward(MissionListData mData)
    {
        CommonDialogData text = new CommonDialogData();
        text.title = "クリア報酬";
        text.text = "報酬は直接送られます";
        PresentItemData data = new PresentItemData();
        if (mData.item_category == 5)
        {
            data.cardID = mData.reward_param;
            data.itemID = 0;
            data.categoryID = mData.item_category;
            data.itemNum = mData.item_num;
            data.itemName = mData.reward_param2;
            text.itemDataList.Add(data);
            text.text = "報酬はプレゼントボックスへ送られます";
            m_PageBaseMenuControl.GetCommonDialogManager().CreateCommonDialog(text, AppConfig.DIALOG_TYPE.CARD);
        }
        else if (mData.reward_type == 4)
        {
            data.cardID = mData.item_id;
            data.itemID = 0;
            data.categoryID = mData.item_category;
            data.itemNum = mData.item_num;
            data.itemName = mData.item_name;
            text.itemDataList.Add(data);
            m_PageBaseMenuControl.GetCommonDialogManager().CreateCommonDialog(text, AppConfig.DIALOG_TYPE.CARD);
        }
        else
        {
            data.itemID = mData.item_id;
            data.categoryID = mData.item_category;
            data.itemNum = mData.item_num;
            data.itemName = mData.item_name;
            text.itemDataList.Add(data);
            m_PageBaseMenuControl.GetCommonDialogManager().CreateCommonDialog(text, AppConfig.DIALOG_TYPE.RECEIPT);
        }
        MissionListDelete();
        LoadMissionData();
    }

    public void OnClickScrollArea()
    {
        var grid = listScrollView.GetComponentInChildren<UIGrid>();

        foreach (Transform child in grid.transform)
        {
            // A row matches when the last touch's world y is within 0.1 of the row's y, and every
            // matching row receives the click.
            if (UICamera.lastWorldPosition.y <= child.position.y + 0.1f
                && UICamera.lastWorldPosition.y >= child.position.y - 0.1f)
            {
                child.GetComponent<WgtMission>().OnClickWidgetArea();
            }
        }

    }
}
