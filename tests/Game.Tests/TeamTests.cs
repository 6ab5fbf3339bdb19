/*
 * Drives team features end to end: Alice acts through the game's screens or its NetManager, while
 * Bob is a SecondPlayer that sends requests and records the answers it hears. Tests wait with
 * Boot.Until for screen text or server state before they assert, because replies arrive
 * asynchronously. Small helpers read labels, toasts and member names from the active screen
 * objects. Other helpers build the shared setup: Bob's team, or Alice's team joined by Bob. Each
 * test logs Alice in under its own account name.
 */
using System.Collections.Generic;
using System.Linq;
using MsgClass;
using UnityEngine.UI;
using Xunit;

// Teams of Alice (the game) and Bob (a second connection).
public class TeamTests
{
    /// <summary>
    /// Reads the Text component of the object found at the given path.
    /// </summary>
    internal static string TextAt(string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Yields the text of every active object whose name starts with "MessageList", so a toast
    /// counts while it stays on screen.
    /// </summary>
    internal static IEnumerable<string> Toasts() { return ScreenPrinter.Active().Where(g => g.name.StartsWith("MessageList")).Select(g => g.GetComponent<Text>().text); }
    /// <summary>
    /// Collects every active NameText label in the order ScreenPrinter.Active returns them, so the
    /// tests' order asserts depend on that order.
    /// </summary>
    static string[] Members() { return ScreenPrinter.Active().Where(g => g.name == "NameText").Select(g => g.GetComponent<Text>().text).ToArray(); }
    /// <summary>
    /// Waits for a dialog whose content text matches exactly, then presses OK so that later steps
    /// are not blocked by the open box.
    /// </summary>
    static void Box(string text) { Boot.Until(() => Boot.Shown("m_ContentText") && TextAt("m_ContentText") == text); Boot.Click("m_OkBtn"); }

    /// <summary>
    /// Alice is the game's own captain; Bob connects separately with player ID 30001.
    /// </summary>
    internal static SecondPlayer AliceAndBob(string account)
    {
        Boot.Captain(account, "Alice");
        return new SecondPlayer(30001, "Bob");
    }

    /// <summary>
    /// Bob creates a team named "Sharks". With the defaults (publicFlag 1 and no password) the team
    /// is public and open.
    /// </summary>
    static int BobsTeam(SecondPlayer bob, int publicFlag = 1, string password = "")
    {
        bob.Send(new Req_CreateTeam { teamName = "Sharks", publicFlag = publicFlag, password = password }, CToSEventCode.S_CreateTeam);
        // The team ID is read from Bob's account, so the helper waits until the server has stored
        // his team.
        Boot.Until(() => bob.Account.Team != null);
        return bob.Account.Team.teamID;
    }

    /// <summary>
    /// Joins through the menu: open the team panel, enter the ID, confirm.
    /// </summary>
    static void JoinById(int teamId)
    {
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        Boot.Click("JoinTeamBtn");
        Boot.Type("JoinTeamIdInput", teamId.ToString());
        Boot.Click("JoinTeamConfirm");
    }

    /// <summary>
    /// Skips the UI and sends the join request the panel would send, with an explicit dock; returns
    /// once Alice's client holds team info.
    /// </summary>
    static void Joins(int teamId, int dock)
    {
        NetManager.Send(new Req_JoinTeam { teamID = teamId, dockID = dock }, CToSEventCode.JoinTeam); // as NewTeamPanel._reqJoinTeam
        Boot.Until(() => Wars_Values.p_data.teamInfo != null);
    }

    // Alice creates a team from the menu and Bob joins it by its ID.
    static void AlicesTeamJoinedBy(SecondPlayer bob)
    {
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        Boot.Type("CreateTeamNameInput", "Wolves");
        Boot.Click("CreateTeamConfirm");
        Boot.Until(() => Boot.Shown("TeamMemberUIObj/TeamIDText"));
        // Bob joins by the ID Alice's client holds, which exists only after the team ID label is
        // shown.
        bob.Send(new Req_JoinTeam { teamID = Wars_Values.p_data.teamInfo.teamID }, CToSEventCode.S_JoinTeam);
        Boot.Until(() => Members().Length == 2);
    }

    [Fact]
    public void ATeamIsCreatedJoinedAndBothSeeTheMembers()
    {
        SecondPlayer bob = AliceAndBob("team1");
        // Bob's listener is attached before the join, so the team-info answer sent on joining is
        // recorded.
        var bobsTeam = bob.Hears<Ans_GetPlayerTeamInfo>(SToCEventCode.GetPlayerTeamInfo);
        AlicesTeamJoinedBy(bob);
        Boot.Until(() => bobsTeam.Count == 1);
        Assert.Equal(new[] { "Alice", "Bob" }, Members());
        Assert.Equal(new[] { "Alice", "Bob" }, bobsTeam[0].teamInfo.members.Select(m => m.playerName));
    }

    [Fact]
    public void TheLeaderRemovesAMemberWhoSeesIt()
    {
        SecondPlayer bob = AliceAndBob("team2");
        JoinById(BobsTeam(bob));
        Boot.Until(() => Members().Length == 2);

        // Bob is the leader, and Alice, having joined second, has memberID 1.
        bob.Send(new Req_KickTeamMember { targetMemberID = 1 }, CToSEventCode.S_KickTeamMember);
        // The removed member's screen falls back to the create-team form.
        Boot.Until(() => Boot.Shown("CreateTeamUIObj/CreateTeamNameInput"));
        Assert.Contains(" was removed from the team.", Toasts());
        Assert.Single(bob.Account.Team.members);
    }

    [Fact]
    public void AnInvitedPlayerSaysYesAndJoins()
    {
        SecondPlayer bob = AliceAndBob("team3");
        // A publicFlag of 0 makes the team private, so Alice enters only by invitation.
        BobsTeam(bob, 0);
        bob.Send(new Req_InviteJoinTeam { playerID = Wars_Values.p_data.id }, CToSEventCode.S_InviteJoinTeam);
        // Accepting the invitation is done by pressing OK on the box.
        Box("Bob invites you to a team.");
        Boot.Until(() => Wars_Values.p_data.teamInfo != null);
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        // The leader comes first, then the invited member.
        Assert.Equal(new[] { "Bob", "Alice" }, Members());
    }

    [Fact]
    public void ATeamFromTheListIsJoinedWithItsCode()
    {
        // A public team guarded by the code "1234".
        BobsTeam(AliceAndBob("team4"), 1, "1234");
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        Boot.Click("RecomTeamBtn");
        Boot.Until(() => Boot.Shown("m_RemTeamPageTransList0/TeamName") && TextAt("m_RemTeamPageTransList0/TeamName") == "Sharks");

        // Picking the first listed team asks for its code.
        Boot.Click("m_RemTeamPageTransList0/ClickBK");
        Boot.Type("TeamCodeInput", "1234");
        Boot.Click("TeamCodeConfirm");
        Boot.Until(() => Members().Length == 2);
    }

    [Fact]
    public void RefreshShowsTheNextFiveTeamsOfTheList()
    {
        Boot.Captain("team9", "Alice");
        // Six leaders with player IDs 30001 to 30006 create Team1 to Team6.
        for (int k = 1; k <= 6; k++)
            new SecondPlayer(30000 + k, "Leader" + k).Send(new Req_CreateTeam { teamName = "Team" + k, publicFlag = 1, password = "" }, CToSEventCode.S_CreateTeam);
        Boot.Until(() => StandIns.Game.FindAccount(30006).Team != null);
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        Boot.Click("RecomTeamBtn");
        Boot.Until(() => Boot.Shown("m_RemTeamPageTransList0/TeamName") && TextAt("m_RemTeamPageTransList0/TeamName") == "Team1");

        // With pages of five, the first page lists Team1 to Team5. Refreshing moves to Team6,
        // which is shown alone, so no second row exists.
        Boot.Click("RecomTeamUIObj/RefreshTeamBtn");
        Assert.Equal("Team6", TextAt("m_RemTeamPageTransList0/TeamName"));
        Assert.False(Boot.Shown("m_RemTeamPageTransList1"));
    }

    [Fact]
    public void AnApplicantJoinsWhenTheLeaderSaysYes()
    {
        SecondPlayer bob = AliceAndBob("team5");
        var applied = bob.Hears<Ans_NotifyPlayerApplyJoinTeam>(SToCEventCode.NotifyPlayerApplyJoinTeam);
        // A private team turns the join by ID into an application to Bob.
        JoinById(BobsTeam(bob, 0));
        Boot.Until(() => applied.Count == 1 && applied[0].playerName == "Alice");

        // Option 1 accepts the applicant.
        bob.Send(new Req_HandlePlayerJoinTeam { playerID = applied[0].playerID, option = 1 }, CToSEventCode.S_HandlePlayerJoinTeam);
        Boot.Until(() => Members().Length == 2);
        Assert.Equal(new[] { "Bob", "Alice" }, Members());
    }

    [Fact]
    public void AMembersNewShipReachesTheTeam()
    {
        SecondPlayer bob = AliceAndBob("team6");
        var changed = bob.Hears<Ans_NotifyMemberInfoChg>(SToCEventCode.NotifyMemberInfoChg);
        // A dock of -1 means Alice joins without a ship chosen; the next request picks dock 0.
        Joins(BobsTeam(bob), -1);
        NetManager.Send(new Req_ChangeShip { dockID = 0 }, CToSEventCode.TeamChangeShip); // as BattleStartPanel.OnClickShip
        Boot.Until(() => changed.Count == 1);
        int ship = Wars_Values.p_data.p_ships[0].shipClass;
        // The notification carries exactly one member, whose ship class is that of Alice's first
        // ship.
        Assert.Equal(ship, changed[0].teamMemberInfo.Single().shipClass);
        // Alice's copy of the member list updates too, at index 1 after the leader.
        Boot.Until(() => Wars_Values.p_data.teamInfo.members[1].shipClass == ship);
    }

    [Fact]
    public void TheLeaderGathersAndChangesTheBattle()
    {
        SecondPlayer bob = AliceAndBob("team7");
        bob.Account.Ships.Add(new PlayerShipInfo { dock = 0, shipClass = 0, shipName = "Z1" });   // a leader who gathers sails a ship (BattleStartPanel shows it)
        var status = bob.Hears<Ans_TeamMemberChangeStatus>(SToCEventCode.TeamMemberChangeStatus);
        Joins(BobsTeam(bob), 0);
        // Gathering for mission 1 turns Alice's battle button into "Join the battle" and shows a
        // toast.
        bob.Send(new Req_GatherAllTeamMember { battleType = (int)BattleMode.Mission, missionID = 1 }, CToSEventCode.S_GatherAllTeamMember);
        Boot.Until(() => TextAt("BattleButtonObj/PVEText") == "Join the battle" && Toasts().Contains("Gather!"));
        NetManager.Send(new Req_TeamMemberChangeStatus { bit = 0, option = 1 }, CToSEventCode.TeamMemberChangeStatus); // as MainMenuPanel.OnEnterMission
        // Bob hears that memberID 1 (Alice) set status 1.
        Boot.Until(() => status.Any(s => s.memberID == 1 && s.status == 1));

        bob.Send(new Req_ChangeBattle { battleType = (int)BattleMode.Mission, missionID = 2, nationID = 1 }, CToSEventCode.S_ChangeBattle);
        Boot.Until(() => Toasts().Contains("The leader chose another battle."));
        Assert.Equal(2, bob.Account.TeamBattle.missionID);
    }

    [Fact]
    public void ALeaderWhoSwitchesTheDifficultyGathersTheTeamForTheMissionShown()
    {
        SecondPlayer bob = AliceAndBob("team9");
        // The two difficulty clicks below should each produce one ChangeBattle answer, so the test
        // waits for two.
        var changed = bob.Hears<Ans_ChangeBattle>(SToCEventCode.C_ChangeBattle);
        AlicesTeamJoinedBy(bob);
        Boot.Click("ReturnPanel/ReturnBtn");
        BattleTests.ToStartPanel("m_MissionBtn", "BattleStartPanel/m_GatherBtn");   // a leader with members gathers them first
        Boot.Click("BattleStartPanel/m_GatherBtn");

        Boot.Click("m_MissionPart/m_EMengBtn");
        Boot.Click("m_MissionPart/m_PuTongBtn");
        Boot.Until(() => changed.Count == 2);
        Assert.Equal("m_MissionBtnsTransList2", ScreenPrinter.Find("m_MissionSelectTrans").transform.parent.name);   // the last open mission of three
        // The second answer names mission 3, the third of the three open missions, which matches
        // the selection marker under list index 2.
        Assert.Equal(3, changed[1].missionID);
    }

    [Fact]
    public void TeamRules()
    {
        SecondPlayer bob = AliceAndBob("team8");
        Boot.Click("MainMenuPanel/OpenTeam_Bn");
        // A name containing a disallowed word is refused with a toast.
        Boot.Type("CreateTeamNameInput", "shit fleet");
        Boot.Click("CreateTeamConfirm");
        Assert.Contains("The team name contains words that are not allowed.", Toasts());

        int team = BobsTeam(bob);
        // Five crew entries (memberIDs 1 to 5) plus the leader make six members, so the team
        // counts as full.
        for (int i = 1; i < 6; i++) bob.Account.Team.members.Add(new TeamMemberInfo { memberID = i, playerName = "Crew" });
        JoinById(team);
        Box("The team is full.");

        // Removing indices 1 to 5 leaves only Bob, so Alice can join.
        bob.Account.Team.members.RemoveRange(1, 5);
        Joins(team, -1);
        // Alice joined with dock -1, so changing status is refused because no ship is at that
        // dock.
        NetManager.Send(new Req_TeamMemberChangeStatus { bit = 0, option = 1 }, CToSEventCode.TeamMemberChangeStatus);
        Boot.Until(() => Toasts().Contains("That dock has no ship."));
        // Alice is not the leader, so kicking memberID 0 is refused.
        NetManager.Send(new Req_KickTeamMember { targetMemberID = 0 }, CToSEventCode.KickTeamMember);
        Box("Only the leader can do that.");

        bob.Send(new Req_LeaveTeam(), CToSEventCode.S_LeaveTeam);
        // After Bob leaves, Alice is the only member and holds memberID 0, the leader's slot,
        // which shows the dissolve button.
        Boot.Until(() => Wars_Values.p_data.teamInfo.members.Count == 1 && Wars_Values.p_data.teamInfo.members[0].memberID == 0);   // Alice leads
        Assert.True(Boot.Shown("LeaderBtnObj/TeamMemDissolveBtn"));
    }
}
