/*
 * Checks two shared libraries as the game uses them. A ship-info answer is encoded with
 * SerializerPB, read back through SessionData and deep-cloned with CommonFunc. A JSON web answer
 * is read with the GamePlayUtility getters, which return whether a key path was found.
 */
using LitJson;
using MsgClass;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void AMessageGoesThroughTheGamesCodecAndDeepClone()
    {
        var ans = new Ans_GetPlayerShipInfo();
        ans.playerShipInfos.Add(new PlayerShipInfo { dock = 0, shipClass = 101, shipName = "Kongo" });
        ans.playerShipInfos.Add(new PlayerShipInfo { dock = 1, shipClass = 202, shipName = "Hood" });

        byte[] bytes = SerializerPB.MsgToBytes(ans);
        Assert.Equal(0x0A, bytes[0]); // field 1 (playerShipInfos), length-delimited, as the contract numbers it
        var sd = new SessionData();
        // initMsg stores the encoded bytes and their length, and getData then decodes them as the
        // requested answer type.
        sd.initMsg(bytes, bytes.Length, 2, 0, 0);
        Ans_GetPlayerShipInfo read = sd.getData<Ans_GetPlayerShipInfo>();
        Ans_GetPlayerShipInfo copy = Singleton<CommonFunc>.Instance.DeepClone(read);

        // NotSame shows that the clone is a new object, and the checked names and class show that
        // list order and fields survived both the round trip and the clone.
        Assert.NotSame(read, copy);
        Assert.Equal(new[] { "Kongo", "Hood" }, copy.playerShipInfos.ConvertAll(s => s.shipName));
        Assert.Equal(202, copy.playerShipInfos[1].shipClass);
    }

    [Fact]
    public void AWebAnswerIsReadAsTheVersionCheckReadsIt()
    {
        JsonData jd = JsonMapper.ToObject("{\"ret\":0,\"gameVersionInfo\":{\"resourceVer\":\"3\",\"resUrl\":\"http://a/,http://b/\"}}");
        int ret = -1;
        string resUrl = null, missing = "unchanged";

        Assert.True(GamePlayUtility.GetJsonInt(ref ret, jd, "ret"));
        Assert.True(GamePlayUtility.GetJsonString(ref resUrl, jd, "gameVersionInfo", "resUrl"));
        // A path whose first key is absent makes the getter return false and leaves the ref
        // argument as it was, which the "unchanged" check below confirms.
        Assert.False(GamePlayUtility.GetJsonString(ref missing, jd, "upgradeInfo", "newUrl"));
        Assert.Equal(0, ret);
        Assert.Equal("http://a/,http://b/", resUrl);
        Assert.Equal("unchanged", missing);
    }
}
