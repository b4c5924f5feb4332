/*
 * Holds the game's lookup tables, keyed by Id and filled from asset files that Global.ResMgr loads
 * asynchronously. LoadAsset resets a shared counter and starts eight loads. Four are binary
 * tables, decoded as fixed-size structs by BinaryReaderCall and ByteArrToStruct. The other four
 * are tab-separated text tables read through CTxtParser. After each file is stored,
 * LoadAssetCallBackCompelte increments the counter; at eight it runs the saved Complete action and
 * sets m_bIsLoad. Interface text is loaded separately for the selected language, and the Get and
 * SetAtlasSprite methods read the filled tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Util;
using UnityEngine;
public class CDataManager
{
    /// <summary>
    /// Becomes true only after all eight LoadAsset files have been stored, and Clear sets it back
    /// to false. CGameManager.Update ignores Escape until it is true, and LoadAsset uses it to
    /// detect a reload.
    /// </summary>
    public bool m_bIsLoad;

    /// <summary>
    /// LoadFileList skips a repeated Id and logs an error. The other text loaders use Add, which
    /// throws on a repeated Id.
    /// </summary>
    private Dictionary<uint, SFileList> m_FileList = new Dictionary<uint, SFileList>();
    private Dictionary<uint, SModelFileList> m_ModelFileList = new Dictionary<uint, SModelFileList>();
    private Dictionary<uint, SAtlasFileList> m_AtlasFileList = new Dictionary<uint, SAtlasFileList>();
    private Dictionary<uint, SText> m_InterFaceTextList = new Dictionary<uint, SText>();
    private Dictionary<uint, SAnimationDEF> m_AnimationList = new Dictionary<uint, SAnimationDEF>();

    #region Pan
    /// <summary>
    /// The four binary tables below are keyed by int and filled with Add. A repeated Id in the data
    /// throws inside the load callback, and Complete is then not reached for that file.
    /// </summary>
    private Dictionary<int, SThemaPanObject> m_ThemaPanObject = new Dictionary<int, SThemaPanObject>();
    private Dictionary<int, SThemaObject> m_ThemaObject = new Dictionary<int, SThemaObject>();
    private Dictionary<int, SThemaPage> m_ThemaPage = new Dictionary<int, SThemaPage>();
    private Dictionary<int, SReward> m_Reward = new Dictionary<int, SReward>();
    #endregion

    #region Memory
    /// <summary>
    /// Copies the bytes into unmanaged memory, marshals a new instance of type from that buffer,
    /// then frees the buffer. The result is rejected when Marshal.SizeOf of the object differs from
    /// the array length. For example, a 16-byte array for a 12-byte struct returns null.
    /// </summary>
    public static System.Object ByteArrToStruct(byte[] arr, Type type)
    {
        IntPtr structPtr = Marshal.AllocHGlobal(arr.Length);
        Marshal.Copy(arr, 0, structPtr, arr.Length);

        System.Object obj = Marshal.PtrToStructure(structPtr, type);
        Marshal.FreeHGlobal(structPtr);

        if (Marshal.SizeOf(obj) != arr.Length)
        {
            return null;
        }
        return obj;
    }

    private void MultiplexClear(System.Collections.IDictionary Collection)
    {
        System.Collections.IDictionaryEnumerator _enum = (System.Collections.IDictionaryEnumerator)Collection.GetEnumerator();

        while (_enum.MoveNext())
        {
            if(_enum.Current.GetType()==typeof(System.Collections.IList))
            {
                System.Collections.IList list = _enum.Current as System.Collections.IList;
                list.Clear();
            }
            if (_enum.Current.GetType() == typeof(System.Collections.IDictionary))
            {
                System.Collections.IDictionary dic = _enum.Current as System.Collections.IDictionary;
                dic.Clear();
            }
        }
        Collection.Clear();
    }

    private void MultiplexClear(System.Collections.IList Collection)
    {
        System.Collections.IEnumerator _enum = ((System.Collections.IEnumerable)Collection).GetEnumerator();

        while (_enum.MoveNext())
        {
            if (_enum.Current.GetType() == typeof(System.Collections.IList))
            {
                System.Collections.IList list = _enum.Current as System.Collections.IList;
                list.Clear();
            }
            if (_enum.Current.GetType() == typeof(System.Collections.IDictionary))
            {
                System.Collections.IDictionary dic = _enum.Current as System.Collections.IDictionary;
                dic.Clear();
            }
        }
        Collection.Clear();
    }

    /// <summary>
    /// Empties every table, so a second load starts from nothing.
    /// </summary>
    public void Clear()
    {
        m_ThemaPanObject.Clear();
        m_ThemaObject.Clear();
        m_ThemaPage.Clear();
        m_Reward.Clear();
        m_FileList.Clear();
        m_AtlasFileList.Clear();
        m_InterFaceTextList.Clear();
        m_AnimationList.Clear();
        m_ModelFileList.Clear();

        m_bIsLoad = false;
    }
	#endregion
	
    #region LoadBinary
    /// <summary>
    /// Treats the stream as back-to-back records of Marshal.SizeOf(T) bytes. It reuses one buffer,
    /// converts each chunk and hands the value to LoadCall. Example: a 48-byte stream with a
    /// 12-byte struct gives readSum 0, 12, 24 and 36, so four records.
    /// </summary>
    private void BinaryReaderCall<T>(BinaryReader Reader, Action<T> LoadCall)
    {
        long StreamLength = Reader.BaseStream.Length;
        long StructLength = Marshal.SizeOf(typeof(T));
        byte[] data = new byte[StructLength];
        long readSum = 0;

        while (readSum < StreamLength)
        {
            Reader.Read(data, 0, (int)StructLength);

            T value = (T)ByteArrToStruct(data, typeof(T));
            LoadCall(value);
            // Progress is counted in whole struct sizes, not in bytes actually read, and the loop
            // ends once the count reaches the stream length.
            readSum += StructLength;
        }
    }
    #endregion
    #region LoadPan
    /// <summary>
    /// Each LoadPan method binds BinaryReaderCall to one struct type and stores every decoded
    /// record under its Id.
    /// </summary>
    private void LoadThemaPanObject(BinaryReader Reader)
    {
        BinaryReaderCall<SThemaPanObject>(Reader, delegate(SThemaPanObject Data)
        {
            m_ThemaPanObject.Add(Data.Id, Data);
        });
    }
    private void LoadThemaObject(BinaryReader Reader)
    {
        BinaryReaderCall<SThemaObject>(Reader, delegate(SThemaObject Data)
        {
            m_ThemaObject.Add(Data.Id, Data);
        });
    }
    private void LoadThemaPage(BinaryReader Reader)
    {
        BinaryReaderCall<SThemaPage>(Reader, delegate(SThemaPage Data)
        {
            m_ThemaPage.Add(Data.Id, Data);
        });
    }
    private void LoadReward(BinaryReader Reader)
    {
        BinaryReaderCall<SReward>(Reader, delegate(SReward Data)
        {
            m_Reward.Add(Data.Id, Data);
        });
    }
    #endregion

    #region LoadTXT
    public void LoadFileList(StreamReader Reader)
    {
        // The reader is split on tab characters. Each row's fields are then fetched by column name
        // through the parser's typed converters.
        CTxtParser parser = new CTxtParser(Reader, '\t');

        for (int i = 0; i < parser.Count; i++)
        {
            SFileList data = new SFileList();
            data.Id = parser[i].ToUI16("Id");
            data.PathType = parser[i].ToUI16("PathType");
            data.FileName = parser[i].ToS("FileName");

            // On a repeated Id the first row wins and the later one is only logged.
            if (m_FileList.ContainsKey(data.Id))
            {
                Debug.LogError("Same Key : " + data.Id);
                continue;
            }
            m_FileList.Add(data.Id, data);
        }
    }
    public void LoadModelFileList(StreamReader Reader)
    {
        CTxtParser parser = new CTxtParser(Reader, '\t');

        for (int i = 0; i < parser.Count; i++)
        {
            SModelFileList data = new SModelFileList();
            data.Id = parser[i].ToUI32("Id");
            data.FileName = parser[i].ToS("FileName");

            m_ModelFileList.Add(data.Id, data);
        }
    }

    public void LoadAtlasFileList(StreamReader Reader)
    {
        CTxtParser parser = new CTxtParser(Reader, '\t');

        for (int i = 0; i < parser.Count; i++)
        {
            SAtlasFileList data = new SAtlasFileList();
            data.Id = parser[i].ToUI32("Id");
            data.Type = parser[i].ToUI16("Type");
            data.AtlasPrefab = parser[i].ToS("AtlasPrefab");
            data.SpriteName = parser[i].ToS("SpriteName");

            m_AtlasFileList.Add(data.Id, data);
        }
    }

    public void LoadInterFaceTextList(StreamReader Reader)
    {
        // Cleared first because this table can be reloaded when the language changes, unlike the
        // tables LoadAsset fills.
        m_InterFaceTextList.Clear();

        CTxtParser parser = new CTxtParser(Reader, '\t');

        for (int i = 0; i < parser.Count; i++)
        {
            SText data = new SText();
            // Each row gets its own try block, so a bad row is logged with its index and the
            // remaining rows still load.
            try
            {
                data.Id = parser[i].ToUI32("Id");
                // Turns the two-character sequence backslash-n from the file into a real newline.
                // For example, the file text A\nB becomes two lines.
                data.Text = parser[i].ToS("Text").Replace("\\n", "\n");
                m_InterFaceTextList.Add(data.Id, data);
            }
            catch (Exception e)
            {
                // If reading the Id is what threw, the logged Id is still the default value of the
                // new SText.
                Debug.LogWarning(string.Format("LoadInterFaceTextList Id: {0}, Line: {1}", data.Id, i));
                Debug.LogException(e);
            }

        }
    }
    public void LoadAnimationDef(StreamReader Reader)
    {
        CTxtParser parser = new CTxtParser(Reader, '\t');

        for (int i = 0; i < parser.Count; i++)
        {
            SAnimationDEF data = new SAnimationDEF();
            data.Id = parser[i].ToUI16("Id");
            data.AniName = parser[i].ToS("AniName");
            data.EndEvent = parser[i].ToByte("EndEvent");
            data.ReturnEventTime = parser[i].ToF("ReturnEventTime");
            m_AnimationList.Add(data.Id, data);
        }
    }
    #endregion

    #region Get
    /// <summary>
    /// Each lookup checks ContainsKey before indexing, so a missing Id returns null instead of
    /// throwing KeyNotFoundException.
    /// </summary>
    public SReward? GetReward(int Id)
    {
        if (!m_Reward.ContainsKey(Id))
            return null;
        return m_Reward[Id];
    }
    public SThemaPanObject? GetThemaPanObject(int Id)
    {
        if (!m_ThemaPanObject.ContainsKey(Id))
            return null;
        return m_ThemaPanObject[Id];
    }
    public SThemaObject? GetThemaObject(int Id)
    {

        if (!m_ThemaObject.ContainsKey(Id))
            return null;
        return m_ThemaObject[Id];
    }
    public SThemaPage? GetThemaPage(int Id)
    {
        if (!m_ThemaPage.ContainsKey(Id))
            return null;
        return m_ThemaPage[Id];
    }
    /// <summary>
    /// Returns the number of pages, not the highest Id. Pages with Ids 1, 2 and 5 give 3.
    /// </summary>
    public int GetThemaPageMax()
    {
        return m_ThemaPage.Count;
    }


    public SFileList? GetFileList(uint Id)
    {
        if (!m_FileList.ContainsKey(Id))
            return null;
        return m_FileList[Id];
    }

    /// <summary>
    /// Returns null for an unknown Id. Otherwise the member returned depends on PathType: NONE and
    /// PROC give FilePath, the three effect types give FileName, and any other type gives
    /// AssetName.
    /// </summary>
    public string GetFileListPath(uint Id)
    {
        if (!m_FileList.ContainsKey(Id))
            return null;

        if (m_FileList[Id].PathType == (int)ERESOURCE_PATH.NONE)
            return m_FileList[Id].FilePath;
        else
        {
            switch ((ERESOURCE_PATH)m_FileList[Id].PathType)
            {
                case ERESOURCE_PATH.PROC:
                    SFileList fileList = m_FileList[Id];
                    return fileList.FilePath;
                case ERESOURCE_PATH.PROC_EFFECT:
                    fileList = m_FileList[Id];
                    return fileList.FileName;
                case ERESOURCE_PATH.UI_EFFECT_PROJECTILE:
                    fileList = m_FileList[Id];
                    return fileList.FileName;
                case ERESOURCE_PATH.EFFECT_PROJECTILE:
                    fileList = m_FileList[Id];
                    return fileList.FileName;
                default:
                    return m_FileList[Id].AssetName;
            }
        }
    }
    public SModelFileList? GetModelFileList(uint Id)
    {
        if (!m_ModelFileList.ContainsKey(Id))
            return null;
        return m_ModelFileList[Id];
    }
    public string GetModelFileName(uint modelId, bool Extension = true)
    {
        SModelFileList data;
        if (m_ModelFileList.TryGetValue(modelId, out data))
        {
            // An entry with an empty or null FileName is handled like a missing Id.
            if (string.IsNullOrEmpty(data.FileName))
                return null;

            if (Extension)
                return data.FileName;

            // With Extension false the directory part and the extension are dropped.
            return Path.GetFileNameWithoutExtension(data.FileName);
        }
        return null;
    }
    public SAtlasFileList? GetAtlasFileList(uint Id)
    {
        if (!m_AtlasFileList.ContainsKey(Id))
            return null;
        return m_AtlasFileList[Id];
    }
    public string GetInterFaceText(uint Id)
    {
        // Id 0 is treated as no text and gives null.
        if (Id == 0)
            return null;

        // A missing Id gives a visible placeholder instead of null; Id 42 gives Err-INTERFACE-42.
        if (!m_InterFaceTextList.ContainsKey(Id))
            return string.Format("Err-INTERFACE-{0}",Id);
        return m_InterFaceTextList[Id].Text;
    }
    public SAnimationDEF? GetAnimationDef(uint Id)
    {
        if (!m_AnimationList.ContainsKey(Id))
            return null;
        return m_AnimationList[Id];
    }
    public string GetAnimationName(uint Id)
    {
        if (!m_AnimationList.ContainsKey(Id))
            return null;

        return m_AnimationList[Id].AniName;
    }
    /// <summary>
    /// Hands out the live dictionary, so any change a caller makes alters this manager's animation
    /// table.
    /// </summary>
    public Dictionary<uint, SAnimationDEF> GetAnimationDef()
    {
        return m_AnimationList;
    }
    #endregion

    #region SetAtlasSprite
    /// <summary>
    /// 특정 Atlas의 SpriteName을 Setting
    /// </summary>
    public bool SetAtlasSprite2D(uint Id, UI2DSprite sprite2D, bool textureMark = true)
    {
        if (sprite2D == null)
        {
            Debug.LogWarning("sprite==null");
            return false;
        }

        // The lookup goes through Global.DataMgr rather than this instance.
        SAtlasFileList? data = Global.DataMgr.GetAtlasFileList(Id);

        if (!data.HasValue)
            return false;

        // Only SPRITE entries are accepted here. UI_ATLAS entries go through SetAtlasSprite.
        if (data.Value.Type != (ushort)ERESOURCE_TEX_PATH.SPRITE)
            return false;

        string name = data.Value.SpriteName;

        // Only SpriteName is used, loaded from the UI_TEXTURE path; AtlasPrefab plays no part for
        // 2D sprites.
        UnityEngine.Object res = Global.ResMgr.Load(ERESOURCE_PATH.UI_TEXTURE, name);
        if (sprite2D != null && res != null)
            sprite2D.sprite2D = res as Sprite;
        else
        {
            if (sprite2D == null)
            {
                Debug.LogWarning("sprite2D is null AssetName: " + name);
            }
            if (res == null)
            {
                Debug.LogWarning("obj is null AssetName: " + name);
            }
        }
        // True means the table entry was valid, not that a sprite was assigned. A failed load is
        // only logged.
        return true;
    }

    /// <summary>
    /// Same checks as the overload above, but the result goes to CallBack as Id plus sprite. The
    /// sprite is null when the load failed or the asset is not a Sprite.
    /// </summary>
    public bool SetAtlasSprite2D(uint Id, Action<uint, Sprite> CallBack)
    {
        if (CallBack == null)
        {
            Debug.LogWarning("sprite==null");
            return false;
        }

        SAtlasFileList? data = Global.DataMgr.GetAtlasFileList(Id);

        if (!data.HasValue)
            return false;

        if (data.Value.Type != (ushort)ERESOURCE_TEX_PATH.SPRITE)
            return false;

        string name = data.Value.SpriteName;

        UnityEngine.Object res = Global.ResMgr.Load(ERESOURCE_PATH.UI_TEXTURE, name);

        if (res != null)
        {
            CallBack(Id, res as Sprite);
        }
        else
        {
            CallBack(Id, null);
        }

        // True whenever a valid SPRITE entry was found, even if the callback received null.
        return true;
    }


    /// <summary>
    /// 특정 아틀라스 아틀라스 변경 없이 sprite name 만 SETTING
    /// </summary>
    public bool SetAtlasSprite(uint Id, UISprite sprite)
    {
        if (sprite == null)
        {
            Debug.LogWarning("sprite==null");
            return false;
        }

        SAtlasFileList? data = Global.DataMgr.GetAtlasFileList(Id);

        if (!data.HasValue)
            return false;

        // Only UI_ATLAS entries are accepted. SPRITE entries belong to SetAtlasSprite2D.
        if (data.Value.Type != (ushort)ERESOURCE_TEX_PATH.UI_ATLAS)
            return false;

        // The atlas is loaded when the sprite has none or its name differs from the table entry.
        if (sprite.atlas == null || sprite.atlas.name != data.Value.AtlasPrefab)
        {
            sprite.atlas = Global.ResMgr.LoadUIAtlas(data.Value.AtlasPrefab);
        }
        sprite.spriteName = data.Value.SpriteName;
        return true;
    }
    #endregion

    /// <summary>
    /// The threshold 8 matches the four binary and four text loads that LoadAsset starts. A file
    /// that fails to load never calls this, so the counter stays below 8 and Complete is not
    /// invoked.
    /// </summary>
    private void LoadAssetCallBackCompelte()
    {
        //////////////////////////////////////////////////////////////////////
        /// Loading Count
        /// //////////////////////////////////////////////////////////////////

        if (++IGlobal.LoadCounter.CurLoadCnt >= 8)
        {
            IGlobal.LoadCounter.Complete();
            m_bIsLoad = true;
        }
    }

    /// <summary>
    /// 에셋 폴더에 있는 파일들을 모두 로드
    /// </summary>
    public void LoadAsset(Action Complete)
    {
        // On a reload the tables are emptied first, because the loaders' Add calls would otherwise
        // throw on Ids that are already present.
        if (m_bIsLoad)
        {
            Clear();
            m_bIsLoad = false;
            Debug.LogWarning("Check System");
        }

        //////////////////////////////////////////////////////////////////////
        /// Loading Count
        /// //////////////////////////////////////////////////////////////////
        IGlobal.LoadCounter.CurLoadCnt = 0;
        // The callback is kept in the shared counter, where LoadAssetCallBackCompelte invokes it
        // once the count is reached.
        IGlobal.LoadCounter.Complete = Complete;

        // Uses the first four values of each asset-name enum. Every file fills its own dictionary,
        // so the order in which loads finish does not affect the tables.
        for (int i = 0; i < 4; ++i)
        {
            LoadAssetDataBinary((EDATA_IN_ASSET_NAME)i, LoadAssetCallBackCompelte);
        }
        for (int i = 0; i < 4; ++i)
        {
            LoadAssetCommonData((EDATA_IN_COMMON_ASSET_NAME)i, LoadAssetCallBackCompelte);
        }
    }

    private void LoadAssetDataBinary(EDATA_IN_ASSET_NAME inAssetName, Action Complete)
    {
        // The TextAsset's raw bytes are read as consecutive binary records.
        Global.ResMgr.LoadAsync(ERESOURCE_PATH.DATA_IN_ASSET, inAssetName.ToString(), (res) =>
        {
            TextAsset text = res as TextAsset;
            if (text != null)
            {
                using (MemoryStream stream = new MemoryStream(text.bytes))
                {
                    using (BinaryReader textReader = new BinaryReader(stream))
                    {
                        switch (inAssetName)
                        {
                            case EDATA_IN_ASSET_NAME.THEMA_PAN_OBJECT:
                                LoadThemaPanObject(textReader);
                                break;
                            case EDATA_IN_ASSET_NAME.THEMA_OBJECT:
                                LoadThemaObject(textReader);
                                break;
                            case EDATA_IN_ASSET_NAME.THEMA_PAGE:
                                LoadThemaPage(textReader);
                                break;
                            case EDATA_IN_ASSET_NAME.REWARD:
                                LoadReward(textReader);
                                break;
                        }
                    }
                }
                // Runs only after the switch, so the count rises after the table is filled. A name
                // the switch does not match still counts as loaded.
                Complete();
            }
            else
            {
                // A missing asset is logged without calling Complete, which keeps the total below
                // 8.
                Debug.LogError("TextAsset == null " + inAssetName);
            }

        });
    }
	

    private void LoadAssetCommonData(EDATA_IN_COMMON_ASSET_NAME inAssetName, Action Complete)
    {
        Global.ResMgr.LoadAsync(ERESOURCE_PATH.DATA_IN_COMMON_ASSET, inAssetName.ToString(), delegate(UnityEngine.Object res)
        {
            TextAsset text = res as TextAsset;
            if (text != null)
            {
                using (MemoryStream textStream = new MemoryStream(text.bytes))
                {
                    // Unlike the binary tables, these files are read as text through a
                    // StreamReader for CTxtParser.
                    using (StreamReader textReader = new StreamReader(textStream))
                    {
                        switch (inAssetName)
                        {
                            case EDATA_IN_COMMON_ASSET_NAME.ANI_LIST:
                                LoadAnimationDef(textReader);
                                break;
                            case EDATA_IN_COMMON_ASSET_NAME.ATLAS_LIST:
                                LoadAtlasFileList(textReader);
                                break;
                            case EDATA_IN_COMMON_ASSET_NAME.FILE_LIST:
                                LoadFileList(textReader);
                                break;
                            case EDATA_IN_COMMON_ASSET_NAME.MODEL_LIST:
                                LoadModelFileList(textReader);
                                break;
                            // An unmatched name is only warned about, and Complete still runs
                            // after it.
                            default:
                                    Debug.LogWarning("Out of Range");
                                break;
                        }
                    }
                }
                Complete();
            }
            else
            {
                Debug.LogError("TextAsset == null " + inAssetName);
            }
        });
    }
    public void LoadAssetDynamicText(EDATA_IN_ASSET_NAME AssetName, ELANGUAGE_TYPE Type)
    {
        // The asset name is the enum name, an underscore and the language enum name, so each
        // language has its own file. These loads take no part in the LoadAsset counter and report
        // no completion.
        string name = string.Format("{0}_{1}", AssetName.ToString(), Type.ToString());
        if (name == null)
            return;
        Global.ResMgr.LoadAsync(ERESOURCE_PATH.DATA, name, delegate(UnityEngine.Object res)
        {
            TextAsset text = res as TextAsset;
            if (text != null)
            {
                using (MemoryStream textStream = new MemoryStream(text.bytes))
                {
                    using (StreamReader textReader = new StreamReader(textStream))
                    {
                        switch (AssetName)
                        {
                            case EDATA_IN_ASSET_NAME.INTERFACE_TEXT_LIST:
                                LoadInterFaceTextList(textReader);
                                break;
                            default:
                                Debug.LogWarning("LoadAssetDynamicText2 - Out of Range");
                                break;
                        }
                    }
                }
            }
            else
            {
                Debug.LogWarning("TextAsset == null : " + AssetName);
            }
        });
    }
    public void LoadAssetDynamicText_All()
    {
        // Loads the interface text for GlobalLocal.SelectLanguage. Calling it again after a
        // language change replaces the table, because LoadInterFaceTextList clears it first.
        LoadAssetDynamicText(EDATA_IN_ASSET_NAME.INTERFACE_TEXT_LIST, GlobalLocal.SelectLanguage);
    }

    /// <summary>
    /// Uses the same name_language scheme but from the common asset path. The raw text goes to
    /// LoadCallBack and is not stored in any table; on a failed load the callback is not called.
    /// </summary>
    public void LoadAssetDynamicTOS_Text(string AssetName, ELANGUAGE_TYPE Type, Action<string> LoadCallBack)
    {
        string name = string.Format("{0}_{1}", AssetName.ToString(), Type.ToString());
        if (string.IsNullOrEmpty(name))
            return;
        Global.ResMgr.LoadAsync(ERESOURCE_PATH.DATA_IN_COMMON_ASSET, name.ToString(), delegate(UnityEngine.Object res)
        {
            TextAsset text = res as TextAsset;
            if (text != null)
            {
                if (LoadCallBack!=null)
                    LoadCallBack(text.ToString());
            }
            else
            {
                Debug.LogWarning("TextAsset == null : " + AssetName);
            }
        });
    }
}
