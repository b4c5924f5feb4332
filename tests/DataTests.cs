// Job 23 (utilities with no caller in the game) and the data rules the jobs rest on: text tables read by
// Util.CTxtParser and the file list.
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class DataTests
{
    static StreamReader Reader(string text)
    {
        return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text)));
    }

    [Fact]
    public void CryptorEngine_DecryptGivesBackWhatWasEncrypted()
    {
        // The class is internal to the game: reached by name.
        var type = typeof(Global).Assembly.GetType("CryptorEngine");
        string plain = "coin=1000 코인";
        string secret = (string)type.GetMethod("Encrypt").Invoke(null, new object[] { plain, true });
        Assert.NotEqual(plain, secret);
        Assert.Equal(plain, type.GetMethod("Decrypt").Invoke(null, new object[] { secret, true }));
    }

    [Fact]
    public void Fps_ShownWhileGameManagerAsks_HiddenOtherwise()
    {
        var game = TestGame.Boot();
        var fps = Global.GameMgr.m_FpsComponent;
        Assert.False(fps.enabled);
        Global.GameMgr.m_FPS = true;
        game.Command("wait 0.2");
        Assert.True(fps.enabled);
        Assert.Equal(1f / UnityHost.FrameTime, fps.m_Fps, 1);
        Global.GameMgr.m_FPS = false;
        game.Command("wait 0.2");
        Assert.False(fps.enabled);
        Assert.Equal(0f, fps.m_Fps);
    }

    [Fact]
    public void DynamicPrefabPool_SpawnsUpToItsLimit_TakesBackOnlyItsOwn()
    {
        TestGame.Boot();
        var prefab = ((GameObject)Resources.Load("Model/deco_model_3")).GetComponent<DynamicPoolObject>();
        var pool = new DynamicPrefabPool { Prefab = prefab, PreAlloc = 1, HardLimit = true, Limit = 1 };
        pool.Awake(Global.DynamicPoolMgr.BaseTransform);

        var first = pool.Spawn();
        Assert.True(first.activeSelf);
        Assert.Null(pool.Spawn());
        pool.Despawn(Global.DynamicPoolMgr.Spawn("deco_model_4"));
        Assert.Equal(1, pool.GetSpawnCount);

        pool.Despawn(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.Spawn());
    }

    [Theory]
    [InlineData(-370f, -90f, 90f, -10f)]   // below one turn: one turn added
    [InlineData(370f, -90f, 90f, 10f)]     // above one turn: one turn taken off
    [InlineData(120f, -45f, 45f, 45f)]     // clamped to the range
    public void CameraOrbit_ClampAngle(float angle, float min, float max, float expected)
    {
        Assert.Equal(expected, CCameraOrbitRun.ClampAngle(angle, min, max));
    }

    [Fact]
    public void TextTable_ColumnsByName_BadRowsSkipped_ReloadReplacesTexts()
    {
        var data = new CDataManager();
        data.LoadInterFaceTextList(Reader("Text\tId\r\n\r\nfirst\\nline\t1\r\nbroken\tx\r\nagain\t1\r\n\t3\r\nlast\t4\r\n"));
        Assert.Equal("first\nline", data.GetInterFaceText(1));
        Assert.Equal("", data.GetInterFaceText(3));
        Assert.Equal("last", data.GetInterFaceText(4));
        Assert.Equal("Err-INTERFACE-2", data.GetInterFaceText(2));
        Assert.Null(data.GetInterFaceText(0));

        // A row shorter than the header reads empty cells; a new language's list replaces the old one.
        data.LoadInterFaceTextList(Reader("Id\tText\n5\n4\tneu\n"));
        Assert.Equal("", data.GetInterFaceText(5));
        Assert.Equal("neu", data.GetInterFaceText(4));
        Assert.Equal("Err-INTERFACE-1", data.GetInterFaceText(1));
    }

    // The first row of an Id wins; the path type picks the path without extension, the file name, or the bare name.
    [Theory]
    [InlineData(1, "Sound/sfx_9")]
    [InlineData(2, "Sound/sfx_9.wav")]
    [InlineData(9, "sfx_9")]
    public void FileList_PathByPathType(int pathType, string expected)
    {
        var data = new CDataManager();
        data.LoadFileList(Reader("Id\tPathType\tFileName\n9\t" + pathType + "\tSound/sfx_9.wav\n9\t1\tother\n"));
        Assert.Equal(expected, data.GetFileListPath(9));
        Assert.Null(data.GetFileListPath(8));
    }
}
