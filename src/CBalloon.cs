using UnityEngine;

/// <summary>
/// Floating balloon on the play window. A touch shows a rewarded video that gives coins or an
/// item; after a reward it stays away until the reward video cooldown has passed.
/// </summary>
public class CBalloon : MonoBehaviour
{
    public Animation m_Animation;

    private bool m_bPlay;

    public void Play()
    {
        m_bPlay = true;
        m_Animation.gameObject.SetActive(Global.userDataMgr.IsRewardVideo);
    }

    public void Replay()
    {
        Play();
    }

    public void EndGame()
    {
        m_bPlay = false;
        m_Animation.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_bPlay && m_Animation.gameObject.activeSelf == false && Global.userDataMgr.IsRewardVideo)
        {
            m_Animation.gameObject.SetActive(true);
        }
    }

    public void OnBtnBalloon()
    {
        if (Global.userDataMgr.IsRewardVideo == false)
            return;

        m_Animation.gameObject.SetActive(false);
        Global.unityAds.ShowRewardedVideo(delegate(bool bRewarded)
        {
            if (bRewarded == false)
                return;

            // SetRewardVideo starts the cooldown itself; the item reward does not.
            if (Random.Range(0, 2) == 0)
            {
                Global.userDataMgr.SetRewardVideo();
            }
            else
            {
                Global.userDataMgr.SetRewardVideoFromItem();
                Global.userDataMgr.SetLastADrewardVideoTimer();
            }
        });
    }
}
