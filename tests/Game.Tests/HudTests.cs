using System;
using System.Linq;
using MsgClass;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// Issue 14: the battle's HUD, minimap and capture points, aircraft and results.
public class HudTests
{
    static string TextAt(string path) { return BattleTests.TextAt(path); }

    [Fact]
    public void AWonBattlesResultsRaiseThePlayersExpAndMoneyAsItsSettleSays()
    {
        GameServer.Account a = BattleTests.ToMenu(x => x.Guns[0][0].gunNum = x.Guns[0][1].gunNum = 2);   // 20.3 cm guns to sink two destroyers sooner
        BattleTests.ToBattle();
        int money = Wars_Values.p_data.p_moneyN;
        for (Wars_ShipLocalValue enemy; a.Battle != null && (enemy = BattleTests.NearestEnemy()) != null; )
        {
            int hp = enemy.hp;
            BattleTests.Salvo(enemy);
            Boot.Until(() => enemy.hp < hp || a.Battle == null);
        }
        Boot.Until(() => ReceiveDataHandler.battleResultQueue.Count > 0);
        SettleInfo settle = ReceiveDataHandler.battleResultQueue.Last().psOverInfo.playerBattleSettle.Single().settleInfo;

        Boot.Until(() => Player.ActiveScene == "Menu" && Boot.Shown("BattleResultPanel/m_ExpAddValueText"));
        Assert.Equal(settle.chgPlayerExp.ToString(), TextAt("BattleResultPanel/m_ExpAddValueText"));
        Assert.Equal("Lv." + settle.playerLevel, TextAt("BattleResultPanel/m_RoleLevelText"));
        Assert.Equal(settle.playerExp + "/400", TextAt("BattleResultPanel/m_ExpCurValueText"));   // WarsGradeCfg: level 2 needs 400
        Assert.Equal(settle.chgNormalMoney.ToString(), TextAt("m_RewardGridTrans/m_RewardItemPrefab(Clone)/m_AmountValueText"));
        Assert.True(settle.chgPlayerExp > 0 && settle.chgNormalMoney > 0 && settle.playerLevel == 2);
        Assert.Equal((settle.playerLevel, settle.playerExp, money + settle.chgNormalMoney), (Wars_Values.p_data.p_level, Wars_Values.p_data.p_exp, Wars_Values.p_data.p_moneyN));
        Assert.Equal((a.Level, a.Exp, a.NormalMoney), (Wars_Values.p_data.p_level, Wars_Values.p_data.p_exp, Wars_Values.p_data.p_moneyN));
    }
}
