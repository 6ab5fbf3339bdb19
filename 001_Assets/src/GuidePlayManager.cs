/*
 * Plays tutorial steps grouped as levels, paragraphs and steps, with _nowParagraph and _nowGuide
 * indexing the current GuideBase step; both at -1 mean no guide is running. Each step calls
 * GoNextGuide or GoNextGuideNoProgressUpdate when it ends, which moves to the next step or, past
 * the last one, to the next paragraph. Finishing a paragraph stores a progress number in
 * Wars_Values.p_data, which CheckAndStartGuideByProgress later uses to resume.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public class GuidePlayManager : MonoBehaviour
{
    [Serializable]
    public class LvGuide
    {
        public int Lv;
        public List<GuideParagraph> ParagraphList = new List<GuideParagraph>();
    }
    [Serializable]
    public class GuideParagraph
    {
        public List<GuideBase> PlayList = new List<GuideBase>();
    }

    private List<GuideParagraph> _nowParagraphList;
    private int _nowGuide = -1;
    private int _nowParagraph = -1;
    /// <summary>
    /// Added to the paragraph count to form a progress number, so the first paragraph in
    /// LvGuideList yields 3 and a value of 2 means no paragraph is done.
    /// </summary>
    private readonly int _progressOffset = 2;
    
    public List<LvGuide> LvGuideList;

    [SerializeField]
    public ReturnGuide SpecialGuide;

    public GameObject BackgroundObj;
    public RectTransform PressFinger;

    public GameObject OfficerCommentUI;
    public Text OfficerCommentText;


    /// <summary>
    /// Hands the background and finger objects to the shared highlight widget, which OnDestroy
    /// clears again.
    /// </summary>
    void Awake()
    {
        if (BackgroundObj != null)
        {
            Singleton<HighLightEffectWidget>.Instance.Background = BackgroundObj;
        }
        if (PressFinger != null)
        {
            Singleton<HighLightEffectWidget>.Instance.PressFinger = PressFinger;
        }

        if (_nowParagraphList == null)
            _nowParagraphList = new List<GuideParagraph>();
    }

	void Start () 
    {
		
	}
    void OnDestroy()
    {
        Singleton<HighLightEffectWidget>.Instance.Background = null;
        Singleton<HighLightEffectWidget>.Instance.PressFinger = null;
    } 
	
	void Update () 
    {
	    
	}
    void LateUpdate()
    {
        
    }
	
    /// <summary>
    /// If no entry matches lv, the previously chosen list stays in use. _startPlay does nothing
    /// when that list is empty.
    /// </summary>
    public virtual void StartGuide(int lv)
    {
        _initialize();
        for (int i = 0; i < LvGuideList.Count; ++i)
        {
            if (LvGuideList[i].Lv == lv)
            {
                _nowParagraphList = LvGuideList[i].ParagraphList;
                break;
            }
        }
        _startPlay();
    }
    public virtual bool IsInGuide()
    {
        if (_nowGuide == -1 && _nowParagraph == -1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Counts paragraphs in list order until the count reaches progress minus the offset, then
    /// starts the next paragraph that belongs to the player's current level. Example: Lv 1 has
    /// three paragraphs, Lv 2 has two, player level is 2 and progress is 5. The threshold is 3, the
    /// Lv 1 paragraphs raise sum to 3, and Lv 2 paragraph 0 starts. Scanning stops at the first
    /// entry whose Lv exceeds the player level.
    /// </summary>
    public bool CheckAndStartGuideByProgress()
    {
        int sum = 0;
        for (int i = 0; i < LvGuideList.Count; ++i)
        {
            if (LvGuideList[i].Lv > Wars_Values.p_data.p_level)
            {
                break;
            }
            for (int j = 0; j < LvGuideList[i].ParagraphList.Count; ++j)
            {
                if (sum >= Wars_Values.p_data.progress - _progressOffset)
                {
                    if (LvGuideList[i].Lv == Wars_Values.p_data.p_level)
                    {
                        _initialize();
                        _nowParagraphList = LvGuideList[i].ParagraphList;
                        GoSpecificParagraph(j);
                        return true;
                    }
                }
                else
                {
                    sum++;
                }
            }
        }
        // With no paragraph to resume and the main menu showing, the other guide type is tried
        // through LvLimitPanel.
        if(UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeInHierarchy)
        {
            UIManager.ins.GetCompByName<LvLimitPanel>("LvLimitPanel").StartWarGuide();
        }
        return false;
    }

    public virtual void GoNextGuide()
    {
        _nowGuide++;
        if (_nowGuide >= _nowParagraphList[_nowParagraph].PlayList.Count)
        {
            _nowGuide = -1;
            GoNextParagraph();
        }
        else
        {
            _startPlay();
        }
    }
    public virtual void GoNextParagraph()
    {
        // Progress comes from the paragraph just finished. Any value that differs from the stored
        // one, lower or higher, replaces it and is sent to the server.
        int progressNum = _getProgressNumber(_nowParagraphList[_nowParagraph]);
        if (Wars_Values.p_data.progress != progressNum)
        {
            Wars_Values.p_data.progress = progressNum;
            _updateServerProgress();

            GameAnalysticsHandler._ins.SetPlayerMissionEnd((GameAnalysticsHandler.NewbieGuideEnum)Wars_Values.p_data.progress);
        }
        // When no paragraph is left, _endPlay sets both indices back to -1, so IsInGuide returns
        // false.
        _nowParagraph++;
        _nowGuide = 0;
        if (_nowParagraph >= _nowParagraphList.Count)
        {
            _endPlay();
            return;
        }
        _startPlay();
    }

    public virtual void GoNextGuideNoProgressUpdate()
    {
        _nowGuide++;
        if (_nowGuide >= _nowParagraphList[_nowParagraph].PlayList.Count)
        {
            _nowGuide = -1;
            GoNextParagraphNoProgressUpdate();
        }
        else
        {
            _startPlay();
        }
    }
    public virtual void GoNextParagraphNoProgressUpdate()
    {
        // Same as GoNextParagraph except that no request goes to the server. The local value and
        // the analytics event are still updated.
        int progressNum = _getProgressNumber(_nowParagraphList[_nowParagraph]);
        if (Wars_Values.p_data.progress != progressNum)
        {
            Wars_Values.p_data.progress = progressNum;
            GameAnalysticsHandler._ins.SetPlayerMissionEnd((GameAnalysticsHandler.NewbieGuideEnum)Wars_Values.p_data.progress);
        }
        
        _nowParagraph++;
        _nowGuide = 0;
        if (_nowParagraph >= _nowParagraphList.Count)
        {
            _endPlay();
            return;
        }
        _startPlay();
    }

    public void GoSpecificParagraph(int index)
    {
        _nowParagraph = index;
        _nowGuide = 0;
        _startPlay();
    }
    /// <summary>
    /// Jumps to a step in the current paragraph. An index past its end finishes the paragraph as
    /// GoNextGuide would.
    /// </summary>
    public void GoSpecificGuide(int guideIndex)
    {
        _nowGuide = guideIndex;
        if (_nowGuide >= _nowParagraphList[_nowParagraph].PlayList.Count)
        {
            _nowGuide = -1;
            GoNextParagraph();
        }
        else
        {
            _startPlay();
        }
    }

    public void SpecialPlay()
    {
        // The special guide runs only while the main menu is hidden; otherwise the sequence
        // advances one step.
        if (!UIManager.ins.GetCompByName<MainMenuPanel>("MainMenuPanel").gameObject.activeSelf
            && SpecialGuide != null)
        {
            SpecialGuide.StartGuide(this);
        }
        else
        {
            GoNextGuide();
        }
    }

    protected void _closePopNoticeUI()
    {
        PopNoticePanel popNotiice = UIManager.ins.GetCompByName<PopNoticePanel>("PopNoticePanel");
        if (popNotiice != null && popNotiice.gameObject.activeInHierarchy)
        {
            popNotiice.ShowPopNotice(false);
        }
    }
    
    private void _initialize()
    {
        _nowGuide = 0;
        _nowParagraph = 0;
    }

    private void _updateServerProgress()
    {
        try
        {
            MsgClass.Req_UpdatePlayerProgress m = new MsgClass.Req_UpdatePlayerProgress()
            {
                targetProgress = Wars_Values.p_data.progress,
            };
            NetManager.Send(m, CToSEventCode.UpdatePlayerProgress);
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void _startGuideWithParagraph(int lv, int paragraph)
    {
        _initialize();
        for (int i = 0; i < LvGuideList.Count; ++i)
        {
            if (LvGuideList[i].Lv == lv)
            {
                _nowParagraphList = LvGuideList[i].ParagraphList;
                break;
            }
        }
        GoSpecificParagraph(paragraph);
    }
    /// <summary>
    /// Returns the 1-based position of data across all levels' paragraphs plus the offset. For
    /// example, the second paragraph of the second level, after a first level with three, gives 5 +
    /// 2 = 7. A paragraph not in the list yields the total count plus the offset.
    /// </summary>
    private int _getProgressNumber(GuideParagraph data)
    {
        int sum = 0;
        for (int i = 0; i < LvGuideList.Count; ++i)
        {
            for (int j = 0; j < LvGuideList[i].ParagraphList.Count; ++j)
            {
                sum++;
                if (LvGuideList[i].ParagraphList[j] == data)
                {
                    return sum + _progressOffset;
                }
            }
        }
        return sum + _progressOffset;
    }

    private void _startPlay()
    {
        // Guards against an index at or past the list end, as with an empty list or an
        // out-of-range GoSpecificParagraph.
        if (_nowParagraph >= _nowParagraphList.Count)
        {
            return;
        }
        _closePopNoticeUI();
        if (PlayerPrefs.HasKey("NFLPlayingGuideLv"))
            PlayerPrefs.DeleteKey("NFLPlayingGuideLv");
        if (PlayerPrefs.HasKey("NFLFinishedGuideParagraph"))
            PlayerPrefs.DeleteKey("NFLFinishedGuideParagraph");
        UIManager.ins.SetUIVisible<PopNoticePanel>("PopNoticePanel", false);
        _nowParagraphList[_nowParagraph].PlayList[_nowGuide].StartGuide(this);
    }
    private void _endPlay()
    {
        _nowGuide = -1;
        _nowParagraph = -1;
    }
}
