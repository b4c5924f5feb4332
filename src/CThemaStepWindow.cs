/*
 * Shows progress through the steps of one theme, selected by tab, plus "new" badges on tabs and
 * steps. SelectThema does all the drawing from two sources: the save data's OpenThemaStep (theme
 * to highest reached step) and mMultiDicNews, a per-window record of steps flagged new through
 * SetNew. OnBtnClose clears the badges and hands control back to the game screen.
 */
using UnityEngine;

public class CThemaStepWindow : CWindow
{
    public UIButton[] Tabs;
    public GameObject[] TabNews;
    public UISprite[] ListSteps;
    public GameObject[] ListStepNews;
    /// <summary>
    /// Theme index mapped to the step table indices flagged new while the window is open; cleared
    /// on close.
    /// </summary>
    private MultiDictionary<int, int> mMultiDicNews = new MultiDictionary<int, int>();

    protected override void InitWindow()
    {
    }

    public override void OnActive(bool bActive)
    {
        base.OnActive(bActive);

        // Step UI는 처음부터 들고 있자. 아래 코드는 탭을 눌렀을때 적용되기도 하기 때문에..
        if(bActive) SelectThema(Global.userDataMgr.userSaveData.SelectThemaIdx);
    }

    public void UpdateUI()
    {
        SelectThema(Global.userDataMgr.userSaveData.SelectThemaIdx);
    }

    private void SelectThema(int SelectThemaIdx)
    {
        for(int i = 0; i < Tabs.Length; i++)
        {
            // The selected tab takes the "button_cancel" sprite and every other tab "button_ok";
            // sprites are only set when they differ.
            if(i == SelectThemaIdx)
            {
                if(Tabs[i].normalSprite != "button_cancel")
                    Tabs[i].normalSprite = "button_cancel";
            }
            else
            {
                if (Tabs[i].normalSprite != "button_ok")
                    Tabs[i].normalSprite = "button_ok";               
            }
        }
        
        // 테마별 진행 상황 Sprite 변경
        bool defThemaStep = Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep.ContainsKey(SelectThemaIdx);
        int stepIndex = 0;
        if( defThemaStep) stepIndex = Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep[SelectThemaIdx];
        
        for(int i = 0; i < ListSteps.Length; ++i)
        {
            // Sprite names follow theme and two-digit step: theme 2, step 5 gives "thema2_05".
            ListSteps[i].spriteName = string.Format("thema{0}_{1:00}", SelectThemaIdx, i); // spritename을 테마 인덱스에 맞게 변경해주기
            ListSteps[i].MakePixelPerfect();

            if(defThemaStep)
            {
                // Steps up to and including the reached step are in color: a reached step of 3
                // colors steps 0 to 3 and grays the rest. A theme with no entry is all gray.
                if (i <= stepIndex) ListSteps[i].GrayScale(false);
                else ListSteps[i].GrayScale(true);
            }
            else
            {
                ListSteps[i].GrayScale(true);
            }
        }

        // New 표출
        if (mMultiDicNews.dic.ContainsKey(SelectThemaIdx))
        {
            // Only step badges from index 9 upward are touched here and in OnBtnClose.
            for(int i = 9; i < ListStepNews.Length; ++i)
            {
                if(mMultiDicNews[SelectThemaIdx].Contains(i))
                {
                    ListStepNews[i].SetActive(true);
                }
                else
                {
                    ListStepNews[i].SetActive(false);
                }
            }
        }
        else
        {
            // New 끄기
            for (int i = 9; i < ListStepNews.Length; i++)
            {
                if (ListStepNews[i].activeSelf == true)
                {
                    ListStepNews[i].SetActive(false);
                }
            }
        }
    }

    public void OnTab0()
    {
        SelectThema(0);
    }

    public void OnTab1()
    {
        SelectThema(1);
    }

    public void OnTab2()
    {
        SelectThema(2);
    }

    public void OnTab3()
    {
        SelectThema(3);
    }
    public void OnTab4()
    {
        SelectThema(4);
    }
    public void OnTab5()
    {
        SelectThema(5);
    }
    public void OnTab6()
    {
        SelectThema(6);
    }
    public void OnTab7()
    {
        SelectThema(7);
    }
    public void OnTab8()
    {
        SelectThema(8);
    }
    public void OnTab9()
    {
        SelectThema(9);
    }
    public void OnTab10()
    {
        SelectThema(10);
    }

    public void SetNew(int ThemaIdx, int numTableIdx)
    {
        // Duplicate flags are ignored; the theme index must be valid for TabNews, whose badge is
        // turned on.
        if (mMultiDicNews.dic.ContainsKey(ThemaIdx))
        {
            if(mMultiDicNews[ThemaIdx].Contains(numTableIdx))
            {
                // 이미 추가된 것
                return;
            }
        }
        
        mMultiDicNews.Add(ThemaIdx, numTableIdx);
        TabNews[ThemaIdx].SetActive(true);
    }
    
    public void OnBtnClose()
    {
        mMultiDicNews.Clear();
                
        for(int i = 0; i < TabNews.Length; ++i)
        {
            if(TabNews[i].activeSelf==true)
            {
                TabNews[i].SetActive(false);
            }
        }
        
        for(int i = 9; i < ListStepNews.Length; i++)
        {
            if(ListStepNews[i].activeSelf==true)
            {
                ListStepNews[i].SetActive(false);
            }
        }
        
        // Swipe input comes back on before the play window is shown again.
        Global.PanMgr.swipeDector.enabled = true;
        Global.WindowMgr.HideWindow(EWINDOW_ID.THEMA_STEP);
        Global.WindowMgr.ShowPlayGameWindow();
    }
}
