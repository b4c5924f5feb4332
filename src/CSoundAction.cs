/*
 * Plays background music and sound effects through two AudioSources, creating each on this
 * GameObject on first use and applying the stored volume. The first instance to wake registers
 * itself as Global.SoundAction. The IsBGM and IsSE switches gate playback and also enable or
 * disable existing sources. PlayBGM remembers the requested file so RePlayBGM can retry it, for
 * example after music was switched off. Clips come from Global.ResMgr, and sound effects can also
 * be picked by a file-list id resolved through Global.DataMgr.
 */
using UnityEngine;

public class CSoundAction : MonoBehaviour
{
    public AudioSource m_BGMSource;
    public AudioSource m_SESource;

    public bool m_EnableBGM = true;
    public bool m_EnableSE = true;

    // FilePathの指定で直接使用された場合
    private string m_PlayBGMFileName = null;
    /// <summary>
    /// Volumes are kept even while no source exists, so CreateBGM and CreateSE can apply them when
    /// the source is made.
    /// </summary>
    private float m_SEVolume = 1f;
    private float m_BGMVolume = 1f;

    public bool IsBGM
    {
        get { return m_EnableBGM; }
        // Also enables or disables an existing source, which silences it; no source is created
        // here.
        set 
        { 
            m_EnableBGM = value; 

            if( m_BGMSource )
            {
                m_BGMSource.enabled = value;
            }
        }
    }
    public bool IsSE
    {
        get { return m_EnableSE; }
        set 
        { 
            m_EnableSE = value;
            if (m_SESource)
            {
                m_SESource.enabled = value;
            }
        }
    }


    public float BGMVolume
    {
        set
        {
            m_BGMVolume = value;
            if (m_BGMSource == null)
                return;
            m_BGMSource.volume = value;
        }
    }

    public float SEVolume
    {
        set
        {
            m_SEVolume = value;
            if (m_SESource == null)
                return;
            m_SESource.volume = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Later instances return without registering and are not destroyed, so the first instance
        // to wake stays the global one.
        if (Global.SoundAction != null)
        {
            return;
        }
        Global.SoundAction = this;
    }

    void CreateBGM()
    {
        if (m_BGMSource == null)
        {
            m_BGMSource = gameObject.AddComponent<AudioSource>();
        }
        // Music loops; its volume comes from the last BGMVolume value, 1 by default.
        m_BGMSource.loop = true;
        m_BGMSource.volume = m_BGMVolume;
    }

    void CreateSE()
    {
        if (m_SESource == null)
        {
            m_SESource = gameObject.AddComponent<AudioSource>();
        }
        m_SESource.volume = m_SEVolume;
    }

    public void Enable(bool bEnable)
    {
        // A channel whose switch is off is left alone, so Enable(true) never re-enables a source
        // the user turned off.
        if (IsBGM && m_BGMSource != null)
        {
            m_BGMSource.enabled = bEnable;
        }
        if (IsSE && m_SESource != null)
        {
            m_SESource.enabled = bEnable;
        }
        // Disabling also stops audio on every channel whose switch is on.
        if (!bEnable)
        {
            if (IsBGM)
                StopBGM();
            if (IsSE)
                StopSFX();
        }
    }

    public void StopBGM()
    {
        // Does nothing while IsBGM is off, unlike StopSFX, which stops regardless of IsSE.
        if (!IsBGM)
            return;
        if (m_BGMSource == null)
        {
            return;
        }
        m_BGMSource.Stop();
    }

    public void StopSFX()
    {
        if (m_SESource == null)
        {
            return;
        }
        m_SESource.Stop();
    }

    public void ClearSFX()
    {
        if (m_SESource == null)
        {
            return;
        }
        if (m_SESource.clip != null)
        {
            m_SESource.clip = null;
        }
    }

    /// <summary>
    /// With the clip removed, a later RePlayBGM with no pending name falls through to playing its
    /// file argument.
    /// </summary>
    public void ClearBGM()
    {
        if (m_BGMSource == null)
        {
            return;
        }
        if (m_BGMSource.clip != null)
        {
            m_BGMSource.clip = null;
        }
    }

    /// <summary>
    /// Tries a pending file name first, then resumes the clip already loaded, then plays the
    /// given file.
    /// </summary>
    public void RePlayBGM(string CurFiledSoundFileID)
    {
        if (m_BGMSource == null)
            CreateBGM();

        // A pending name stays set when PlayBGM was called while music was off, or when the
        // requested clip was already assigned; both cases are retried here.
        if (!string.IsNullOrEmpty(m_PlayBGMFileName))
        {
            PlayBGM(m_PlayBGMFileName);
        }
        else if (m_BGMSource.clip != null)
        {
            m_BGMSource.Play();
        }
        else if (!string.IsNullOrEmpty(CurFiledSoundFileID))
        {
            PlayBGM(CurFiledSoundFileID);
        }
    }

    public void PlayBGM(string FilePath)
    {
        // The name is stored before the IsBGM check, so a request made while music is off is not
        // lost.
        m_PlayBGMFileName = FilePath;
        if (!IsBGM)
            return;
        if (m_BGMSource == null)
            CreateBGM();

        var asset = Global.ResMgr.LoadAudioSource(FilePath);
        // Only a changed clip is reassigned and clears the pending name; Play is called in either
        // case.
        if (m_BGMSource.clip != asset)
        {
            m_BGMSource.clip = asset;
            m_PlayBGMFileName = null;
        }

        m_BGMSource.Play();
    }

    public void PlaySFX(string assetName, float Speed = 1.0f)
    {
        if (!IsSE)
            return;
        if (m_SESource == null)
            CreateSE();

        var asset = Global.ResMgr.LoadAudioSource(assetName);
        if (asset == null)
            return;
        AudioClip clip = asset as AudioClip;
        if (clip == null)
            return;
        // Pitch stays on the shared source after this call; a later call with the default Speed of
        // 1 sets it back.
        if (Speed != m_SESource.pitch)
        {
            m_SESource.pitch = Speed;
        }

        m_SESource.PlayOneShot(clip);

    }



    public void PlaySFX(uint FileId)
    {
        if (!IsSE)
            return;
        if (m_SESource == null)
            CreateSE();

        // The id is resolved to a path through the data manager; an empty or missing path plays
        // nothing.
        var FileListPath = Global.DataMgr.GetFileListPath(FileId);
        if (!string.IsNullOrEmpty(FileListPath))
        {
            PlaySFX(FileListPath);
        }
    }
}
