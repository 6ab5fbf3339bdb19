// The scenes, as the host builds them: the objects each scene holds, the game's scripts they carry and their
// inspector values. Scenes and art are not written; the objects are placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Host;

/// <summary>
/// Turns a scene name into live objects for the host: Program gives Build to the player as its
/// scene builder and gives Parts to Placeholder. Each scene is a flat list of entry strings. Some
/// lists are written out in s_Objects, and the long Menu and battle lists come from the helper
/// methods below. Build reads a list top to bottom, so a parent's entry must come before its
/// children's. In s_Social, "…m_RemTeamPageTransList{0}/TeamName:Text*5" expands to five paths,
/// …List0/TeamName:Text through …List4/TeamName:Text. Only the last character is read as the count,
/// so N is a single digit.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The name Program loads first. It keys the list that holds GameSetting, and Settings writes
    /// that object while this scene is built. WebUrl and NeedTutorial must therefore hold their
    /// values before this scene loads.
    /// </summary>
    public const string First = "Start";

    // The menu's team panel, chat window and bar, and marquee ("{0}...*N": the objects of a list, numbered 0 to N-1).
    static readonly string[] s_Social = new[] { "-UI/NewTeamPanel", "UI/NewTeamPanel/LeftBtnsObj", "UI/NewTeamPanel/PartsUIBKObj",
        "UI/NewTeamPanel/LeftBtnsObj/CreateTeamBtn:Image", "UI/NewTeamPanel/LeftBtnsObj/CreateTeamBtn/Icon:Image", "UI/NewTeamPanel/LeftBtnsObj/CreateTeamBtn/Text:Text",
        "UI/NewTeamPanel/LeftBtnsObj/JoinTeamBtn:Image", "UI/NewTeamPanel/LeftBtnsObj/JoinTeamBtn/Icon:Image", "UI/NewTeamPanel/LeftBtnsObj/JoinTeamBtn/Text:Text",
        "UI/NewTeamPanel/LeftBtnsObj/RecomTeamBtn:Image", "UI/NewTeamPanel/LeftBtnsObj/RecomTeamBtn/Icon:Image", "UI/NewTeamPanel/LeftBtnsObj/RecomTeamBtn/Text:Text",
        "UI/NewTeamPanel/CreateTeamUIObj", "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamNameInput:InputField", "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamNameInput/Placeholder:Text",
        "UI/NewTeamPanel/CreateTeamUIObj/IsOpenTeamToggle:Toggle", "UI/NewTeamPanel/CreateTeamUIObj/IsUsePwToggle:Toggle", "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamCodeObj",
        "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamCodeObj/CreateTeamCodeInput:InputField", "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamCodeObj/CreateTeamCodeInput/Placeholder:Text",
        "UI/NewTeamPanel/CreateTeamUIObj/CreateTeamConfirm", "UI/NewTeamPanel/JoinTeamUIObj", "UI/NewTeamPanel/JoinTeamUIObj/JoinTeamIdInput:InputField",
        "UI/NewTeamPanel/JoinTeamUIObj/JoinTeamIdInput/Placeholder:Text", "UI/NewTeamPanel/JoinTeamUIObj/JoinTeamConfirm", "UI/NewTeamPanel/RecomTeamUIObj",
        "UI/NewTeamPanel/RecomTeamUIObj/RefreshTeamBtn", "UI/NewTeamPanel/RecomTeamUIObj/m_RemTeamPageTransList{0}*5",
        "UI/NewTeamPanel/RecomTeamUIObj/m_RemTeamPageTransList{0}/TeamName:Text*5", "UI/NewTeamPanel/RecomTeamUIObj/m_RemTeamPageTransList{0}/TeamLeader:Text*5",
        "UI/NewTeamPanel/RecomTeamUIObj/m_RemTeamPageTransList{0}/HasCode*5", "UI/NewTeamPanel/RecomTeamUIObj/m_RemTeamPageTransList{0}/ClickBK*5",
        "UI/NewTeamPanel/TeamMemberUIObj", "UI/NewTeamPanel/TeamMemberUIObj/TeamNameText:Text", "UI/NewTeamPanel/TeamMemberUIObj/TeamCodeText:Text",
        "UI/NewTeamPanel/TeamMemberUIObj/TeamMemNumText:Text", "UI/NewTeamPanel/TeamMemberUIObj/TeamIDText:Text", "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid",
        "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}*6", "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}/NameText:Text*6",
        "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}/LeaderIcon*6", "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}/KickBtn*6",
        "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}/IDText:Text*6", "UI/NewTeamPanel/TeamMemberUIObj/TeamMemGrid/m_MemsTransList{0}/LvText:Text*6",
        "UI/NewTeamPanel/TeamMemberUIObj/LeaderBtnObj", "UI/NewTeamPanel/TeamMemberUIObj/LeaderBtnObj/TeamMemInviteBtn", "UI/NewTeamPanel/TeamMemberUIObj/LeaderBtnObj/TeamMemDissolveBtn",
        "UI/NewTeamPanel/TeamMemberUIObj/MemberBtnObj", "UI/NewTeamPanel/TeamMemberUIObj/MemberBtnObj/ExitTeamBtn",
        "-UI/NewTeamPanel/InviteMemberUIObj", "UI/NewTeamPanel/InviteMemberUIObj/InviteMemInput:InputField", "UI/NewTeamPanel/InviteMemberUIObj/InviteMemInput/Placeholder:Text",
        "UI/NewTeamPanel/InviteMemberUIObj/InviteMemConfirmObj", "UI/NewTeamPanel/InviteMemberUIObj/InviteMemCancelObj", "UI/NewTeamPanel/InviteMemberUIObj/InviteMemClose",
        "-UI/NewTeamPanel/TeamCodeUIObj", "UI/NewTeamPanel/TeamCodeUIObj/TeamCodeInput:InputField", "UI/NewTeamPanel/TeamCodeUIObj/TeamCodeInput/Placeholder:Text",
        "UI/NewTeamPanel/TeamCodeUIObj/TeamCodeCancel", "UI/NewTeamPanel/TeamCodeUIObj/TeamCodeClose", "UI/NewTeamPanel/TeamCodeUIObj/TeamCodeConfirm",
        "UI/MainMenuPanel/ChatBtn:InitChat", "-UI/MainMenuPanel/ChatBtn/prompt", "UI/ChatPanel/WorldBtn:WorldButInit", "-UI/SMSPanelForMenu:SMSPanel",
        "UI/SMSPanelForMenu/other1Text:LayoutElement", "UI/SMSPanelForMenu/other1Text/Text:Text", "UI/SMSPanelForMenu/other2Text:LayoutElement",
        "UI/SMSPanelForMenu/other2Text/Text:Text", "UI/SMSPanelForMenu/other3Text:LayoutElement", "UI/SMSPanelForMenu/other3Text/Text:Text",
        "UI/Horseracelamp:Horseracelamp+Image", "UI/Horseracelamp/Content:Text" }
        .SelectMany(e => e.Contains("{0}") ? Enumerable.Range(0, e[e.Length - 1] - '0').Select(i => string.Format(e.Substring(0, e.Length - 2), i))
            : new[] { e }).ToArray();

    // "Parent/Name:Script+Script field=value ..." ("Name" alone: an object carrying the script of that name, if there is one; a leading "-":
    // the object starts inactive; field=value: an inspector value of its scripts, JSON for lists, "Parent/Name" for a scene object, null for
    // none). The roots wake in this order. A script's view fields take the scene objects named like them (Link); the fields left null and
    // not set get blank children (Placeholder.Fill).
    static readonly Dictionary<string, string[]> s_Objects = new Dictionary<string, string[]>
    {
        [First] = new[] { "GameSetting", "UITween", "UIMask", "ErrorMessage", "ErrorMessage/GridRoot", "-ErrorMessage/GridRoot/MessageList0:Text",
            "-ErrorMessage/GridRoot/MessageList1:Text", "-ErrorMessage/GridRoot/MessageList2:Text", "-ErrorMessage/GridRoot/MessageList3:Text", "SourceManager2", "EventSystem:EventSystem+EventSystemAlive",
            "GameAnalysticsHandler", "AnalyticsHandler", "SDKHandler", "AssetBundleHandler",
            "MessageBox:MessageBox+CanvasGroup", "-MessageBox/m_RootObj", "MessageBox/m_RootObj/m_ScaleTrans", "MessageBox/m_RootObj/m_ScaleTrans/m_TitleText",
            "MessageBox/m_RootObj/m_ScaleTrans/m_WarningIcon", "MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans",
            "MessageBox/m_RootObj/m_ScaleTrans/m_ContentTrans/m_ContentText", "MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans",
            "MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField", "MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_InputField/m_InputTips",
            "MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_RandomObj", "MessageBox/m_RootObj/m_ScaleTrans/m_InputFieldTrans/m_RandomObj/m_RandomBtn",
            "MessageBox/m_RootObj/m_ScaleTrans/m_OkBtn", "MessageBox/m_RootObj/m_ScaleTrans/m_OkBtn/m_OkText", "MessageBox/m_RootObj/m_ScaleTrans/m_CancelBtn",
            "MessageBox/m_RootObj/m_ScaleTrans/m_CancelBtn/m_CancelText", "-MessageBox/m_ExitGameObj", "MessageBox/m_ExitGameObj/m_ConfirmExitBtn",
            "MessageBox/m_ExitGameObj/m_CancelExitBtn",
            "NetMessageBox", "-NetMessageBox/RootObj", "NetMessageBox/RootObj/ScaleTrans", "NetMessageBox/RootObj/ScaleTrans/ContentText",
            "NetMessageBox/RootObj/ScaleTrans/OkBtn", "NetMessageBox/RootObj/ScaleTrans/OkBtn/OkBtnText",
            "NFLMain", "-NFLMain/m_TipsRoot", "NFLMain/m_TipsRoot/m_TipsContentText", "NFLMain/m_TipsRoot/m_TipsCancelBtn",
            "NFLMain/m_TipsRoot/m_TipsCancelBtn/m_TipsCancelText", "NFLMain/m_TipsRoot/m_TipsOKBtn", "NFLMain/m_TipsRoot/m_TipsOKBtn/m_TipsOKText",
            "UI:UIManager", "UI/LogoPanelNew" },
        ["Logo"] = new[] { "UI:UIManager", "UI/LoadPanel", "UI/LoadPanel/m_TotalLoadObj", "UI/LoadPanel/m_TotalLoadObj/m_Slider",
            "UI/LoadPanel/m_TotalLoadObj/m_ProgressPercent", "UI/LoadPanel/m_TotalLoadObj/m_LoadingText",
            "-UI/LoadPanel/m_BundleLoadObj", "UI/LoadPanel/m_BundleLoadObj/m_BundleLoadUpdateSizeText", "UI/LoadPanel/m_BundleLoadObj/m_BundleLoadProgressText",
            "UI/LoadPanel/m_BundleLoadObj/m_BundleLoadLoadedSizeText", "UI/LoadPanel/m_BundleLoadObj/m_BundleLoadUpdatingText",
            "-UI/LoadPanel/m_TipsRoot", "UI/LoadPanel/m_TipsRoot/m_TipsContentText", "UI/LoadPanel/m_TipsRoot/m_TipsCancelBtn",
            "UI/LoadPanel/m_TipsRoot/m_TipsCancelBtn/m_TipsCancelText", "UI/LoadPanel/m_TipsRoot/m_TipsOKBtn", "UI/LoadPanel/m_TipsRoot/m_TipsOKBtn/m_TipsOKText",
            "-UI/LoadPanel/m_ChangeCdnObj", "UI/LoadPanel/m_ChangeCdnObj/m_CdnChangeTips", "UI/LoadPanel/m_ChangeCdnObj/m_CurrentCdnName",
            "UI/LoadPanel/m_ChangeCdnObj/m_Cdn1Image", "UI/LoadPanel/m_ChangeCdnObj/m_Cdn1Image/m_Cdn1Text", "UI/LoadPanel/m_ChangeCdnObj/m_Cdn2Image",
            "UI/LoadPanel/m_ChangeCdnObj/m_Cdn2Image/m_Cdn2Text", "UI/LoadPanel/m_ChangeCdnObj/m_CdnCancel", "UI/LoadPanel/m_ChangeCdnObj/m_CdnCancel/m_CdnCancelText",
            "UI/LoadPanel/m_ChangeCdnObj/m_CdnTryAgain", "UI/LoadPanel/m_ChangeCdnObj/m_CdnTryAgain/m_CdnTryAgainText" },
        ["Loading"] = new[] { "LoadingScene" },
        ["TitleWars"] = new[] { "UI:UIManager", "UI/StartGamePanel", "UI/StartGamePanel/m_ClickRegionObj", "-UI/StartGamePanel/m_StartGameObj",
            "UI/StartGamePanel/m_StartGameObj/m_StartGameBtn:Text+InitConstantText m_Index=30001", "-UI/StartGamePanel/m_LoginPanelMask",
            "UI/NoticePanelCtrl", "UI/NoticePanelCtrl/SysBtn:Text+InitConstantText m_Index=2116", "-UI/NoticePanelCtrl/ContentObj",
            "UI/NoticePanelCtrl/ContentObj/Bg", "UI/NoticePanelCtrl/ContentObj/TextParent_Rect", "UI/NoticePanelCtrl/ContentObj/TextParent_Rect/ContentText",
            "UI/NoticePanelCtrl/ContentObj/CloseBtn",
            "UI/LoginPanel", "-UI/LoginPanel/m_LoginPart:LoginPart", "UI/LoginPanel/m_LoginPart/m_AccountInput", "UI/LoginPanel/m_LoginPart/m_PasswordInput",
            "UI/LoginPanel/m_LoginPart/m_LoginBtn:Text+InitConstantText m_Index=30002",
            "UI/LoginPanel/m_LoginPart/m_GoRegisterBtn:Text+InitConstantText m_Index=30003",
            "-UI/LoginPanel/m_RegisterNewPart:RegisterNewPart", "UI/LoginPanel/m_RegisterNewPart/m_RegAccountInput",
            "UI/LoginPanel/m_RegisterNewPart/m_RegPasswordInput", "UI/LoginPanel/m_RegisterNewPart/m_RegisterBtn:Text+InitConstantText m_Index=30004",
            "UI/LoginPanel/m_RegisterNewPart/m_RegBackBtn:Text+InitConstantText m_Index=30005",
            "-UI/LoginPanel/m_SelectServerPart:SelectServerPart", "UI/LoginPanel/m_SelectServerPart/m_CurServerText",
            "UI/LoginPanel/m_SelectServerPart/m_ChangeServerBtn:Text+InitConstantText m_Index=30006",
            "UI/LoginPanel/m_SelectServerPart/m_EnterGameBtn:Text+InitConstantText m_Index=30007",
            "-UI/LoginPanel/m_ServerPart:ServerPart", "UI/LoginPanel/m_ServerPart/m_ServerListParent", "-UI/LoginPanel/m_ServerPart/m_ServerItemPrototype:Text",
            "UI/ExitLogin", "-UI/ExitLogin/SystemMenuBK", "-UI/ExitLogin/SystemMenu", "UI/ExitLogin/SystemMenu/Exit:Text+InitConstantText m_Index=30008",
            "UI/ExitLogin/SystemMenu/RetrurnGame:Text+InitConstantText m_Index=30009", "HideChangeScenePanel" },
        ["Menu"] = new[] { "TaskManager", "MenuSceneCondition RandomConditionList=[0,1,2]", "ShipViewCamera ShipViewUIComp=\"UI/ShipViewPanel\"",
            "ShipViewCamera/Anchor", "ShipViewCamera/Anchor/ViewCamera:Camera tag=MainCamera", "UI:UIManager", "UI/MainMenuPanel ShipButtons=[null,null,null,null,null,null,null,null,null,null]", "UI/MainMenuPanel/PlayerNameText",
            "UI/MainMenuPanel/PlayerLevelText", "UI/MainMenuPanel/ShipScroll:ScrollRect", "UI/MainMenuPanel/ShipScroll/Viewport",
            "UI/MainMenuPanel/ShipScroll/Viewport/Content:HorizontalLayoutGroup", "-UI/MainMenuPanel/ShipScroll/Viewport/Content/ShipButtonPrototype",
            "UI/MainMenuPanel/ShipScroll/Viewport/Content/ShipButtonPrototype/Content", "UI/MainMenuPanel/ShipScroll/Viewport/Content/ShipButtonPrototype/Name:Text",
            "UI/MainMenuPanel/ShipScroll/Viewport/Content/ShipButtonPrototype/ShipMod:RawImage",
            "UI/MainMenuPanel/ShipScroll/Viewport/Content/ShipButtonPrototype/BuyShipIcon:Text+InitConstantText m_Index=2001",
            "UI/MainMenuPanel/SelectUI:Text+InitConstantText m_Index=2095", "-UI/MainMenuPanel/PlayerVIP:Text+InitConstantText m_Index=30106",
            "UI/MainMenuPanel/BattleButtonObj:Button", "UI/MainMenuPanel/BattleButtonObj/PVEText",
            "UI/MainMenuPanel/SettingBtn:Text+InitConstantText m_Index=30011", "UI/MainMenuPanel/UserInfoClickObj:Text+InitConstantText m_Index=5601",
            "UI/MainMenuPanel/EnergyBtn:Text+InitConstantText m_Index=3551", "UI/MainMenuPanel/GoldBtn:Text+InitConstantText m_Index=3551",
            "UI/MainMenuPanel/ShopBtn:Text+InitConstantText m_Index=30216", "UI/MainMenuPanel/ChatBtn:Text+InitConstantText m_Index=30217",
            "UI/MainMenuPanel/WeaponBtn", "UI/MainMenuPanel/WeaponBtn/WeaponText", "UI/MainMenuPanel/ArmorBtn", "UI/MainMenuPanel/ArmorBtn/ArmorText",
            "UI/MainMenuPanel/AirplaneBtn", "UI/MainMenuPanel/AirplaneBtn/AirplaneText", "UI/MainMenuPanel/ReformBtn", "UI/MainMenuPanel/ReformBtn/ReformText",
            "UI/MainMenuPanel/PartBtn", "UI/MainMenuPanel/PartBtn/PartText", "UI/MainMenuPanel/AboardShipBtn", "UI/MainMenuPanel/AboardShipBtn/AboardShipText",
            "UI/MainMenuPanel/ShipDetailBtn:Text+InitConstantText m_Index=801", "UI/MainMenuPanel/SciencetreeBtn",
            "UI/MainMenuPanel/SciencetreeBtn/ScienceTreeText", "UI/MainMenuPanel/OpenActivity_Bn", "UI/MainMenuPanel/OpenActivity_Bn/ActivityLabel",
            "UI/MainMenuPanel/OpenTask_Bn", "UI/MainMenuPanel/OpenTask_Bn/TaskLabel", "UI/MainMenuPanel/OpenOfficer", "UI/MainMenuPanel/OpenOfficer/OfficerText",
            "UI/MainMenuPanel/InventoryBtn", "UI/MainMenuPanel/InventoryBtn/InventoryText", "UI/MainMenuPanel/OpenMail_Bn", "UI/MainMenuPanel/OpenMail_Bn/MailLabel",
            "UI/MainMenuPanel/OpenBattleEvent_Bn",
            "UI/MainMenuPanel/OpenBattleEvent_Bn/BattleEventLabel", "UI/MainMenuPanel/OpenTeam_Bn", "UI/MainMenuPanel/OpenTeam_Bn/TeamLabel",
            "UI/MainMenuPanel/ShipSelectBackground", "UI/MainMenuPanel/ShipSelectBackground/OpenFilterBtn:Text+InitConstantText m_Index=30218",
            // The first nation's list: the three side by side, the first in the middle; a drag's end brings the nearest to the middle and chooses it
            // (FirstNationPanel dims the chosen one as a drag begins).
            "-UI/FirstNationPanel NationNInfoList=[{\"nationId\":0,\"firstShipClass\":0},{\"nationId\":1,\"firstShipClass\":3},{\"nationId\":2,\"firstShipClass\":6}]",
            "UI/FirstNationPanel/PlzSelect", "UI/FirstNationPanel/NationCircular:CircularList EachOpptionOffset=300 PosOrderType=FromCenter MovingType=CenterStop",
            "UI/FirstNationPanel/NationCircular/OptionList0:NationPic", "UI/FirstNationPanel/NationCircular/OptionList0/NationName",
            "UI/FirstNationPanel/NationCircular/OptionList0/Level", "UI/FirstNationPanel/NationCircular/OptionList1:NationPic",
            "UI/FirstNationPanel/NationCircular/OptionList1/NationName", "UI/FirstNationPanel/NationCircular/OptionList1/Level",
            "UI/FirstNationPanel/NationCircular/OptionList2:NationPic", "UI/FirstNationPanel/NationCircular/OptionList2/NationName",
            "UI/FirstNationPanel/NationCircular/OptionList2/Level", "UI/FirstNationPanel/NationDesc", "UI/FirstNationPanel/ConfirmButton",
            "UI/FirstNationPanel/ConfirmButton/Confirm", "-UI/ChatPanel",
            "-UI/ChangeNamePanel", "UI/ChangeNamePanel/NameInputField",
            "UI/ChangeNamePanel/RandNameBut:Text+InitConstantText m_Index=30221", "UI/ChangeNamePanel/OkBut:Text+InitConstantText m_Index=2106",
            "UI/ChangeNamePanel/CancelBut:Text+InitConstantText m_Index=2023", "-UI/UserInfoPanel", "UI/UserInfoPanel/PlayerEditBut:Text+InitConstantText m_Index=30222",
            "UI/UserInfoPanel/VIP_Yes:Text+InitConstantText m_Index=30106", "UI/UserInfoPanel/BuyVipBtn",
            "UI/UserInfoPanel/BuyVipBtn/BuyText:Text+InitConstantText m_Index=30215",
            "-UI/ShipViewPanel ViewCamComp=\"ShipViewCamera\"", "-UI/ReturnPanel", "UI/ReturnPanel/TitleText", "UI/ReturnPanel/ReturnBtn:Text+InitConstantText m_Index=30005",
            "UI/LvLimitPanel _guidePlayManger=\"UI/GuidePlayManager\" _warGuidePlayManger=\"UI/WarGuidePlayManager\"", "-UI/LvLimitPanel/UIBody",
            "UI/LvLimitPanel/UIBody/TitleText:Text", "-UI/LvLimitPanel/UIBody/ReleasedItemProtoType:ReleasedItem", "UI/LvLimitPanel/UIBody/ReleasedItemProtoType/Content:Text",
            "UI/LvLimitPanel/UIBody/ConfirmBtn:Button", "UI/LvLimitPanel/UIBody/ConfirmBtn/ConfirmText:Text", "UI/LvLimitPanel/UIBody/CloseBtn:Button",
            "UI/GuidePlayManager SpecialGuide=null LvGuideList=[{\"Lv\":1,\"ParagraphList\":[{\"PlayList\":[\"UI/GuidePlayManager/SettingGuide\"]},{\"PlayList\":[\"UI/GuidePlayManager/BattleGuide\"]}]}]",
            "-UI/GuidePlayManager/SettingGuide:GuideBase MsgID=30160 TargetUI=\"UI/MainMenuPanel/SettingBtn\" TargetButton=\"UI/MainMenuPanel/SettingBtn\"",
            "-UI/GuidePlayManager/BattleGuide:GuideBase MsgID=30161 TargetUI=\"UI/MainMenuPanel/BattleButtonObj\" TargetButton=\"UI/MainMenuPanel/BattleButtonObj\"",
            "-UI/GuidePlayManager/BackgroundObj", "-UI/GuidePlayManager/PressFinger", "UI/GuidePlayManager/PressFinger/Text:Text+InitConstantText m_Index=30158",
            "-UI/GuidePlayManager/OfficerCommentUI", "UI/GuidePlayManager/OfficerCommentUI/OfficerCommentText:Text",
            "UI/WarGuidePlayManager SpecialGuide=null LvGuideList=[{\"Lv\":1,\"ParagraphList\":[]}] BackgroundObj=\"UI/GuidePlayManager/BackgroundObj\" PressFinger=\"UI/GuidePlayManager/PressFinger\"",
            "-UI/SettingPanel", "UI/SettingPanel/m_ChangeAccountBtn:Text+InitConstantText m_Index=30010",
            "UI/SettingPanel/m_CloseBtn:Text+InitConstantText m_Index=30220", "UI/SettingPanel/m_QualitySelectBK:Text+InitConstantText m_Index=2095",
            "UI/SettingPanel/Quality0", "UI/SettingPanel/Quality0/m_Qualitys0:Text+InitConstantText m_Index=30200", "UI/SettingPanel/Quality1", "UI/SettingPanel/Quality1/m_Qualitys1:Text+InitConstantText m_Index=30201",
            "UI/SettingPanel/Quality2", "UI/SettingPanel/Quality2/m_Qualitys2:Text+InitConstantText m_Index=30202", "UI/SettingPanel/Quality3", "UI/SettingPanel/Quality3/m_Qualitys3:Text+InitConstantText m_Index=30203",
            "UI/SettingPanel/m_OperateSelectBK:Text+InitConstantText m_Index=2095",
            "UI/SettingPanel/Operate0", "UI/SettingPanel/Operate0/m_Operations0:Text+InitConstantText m_Index=30204", "UI/SettingPanel/Operate1", "UI/SettingPanel/Operate1/m_Operations1:Text+InitConstantText m_Index=30205",
            "UI/SettingPanel/Operate2", "UI/SettingPanel/Operate2/m_Operations2:Text+InitConstantText m_Index=30157",
            "UI/SettingPanel/m_MusicBtn:Text+InitConstantText m_Index=30207", "UI/SettingPanel/m_MusicBtn/m_MusicOn:Text+InitConstantText m_Index=30211",
            "UI/SettingPanel/m_MusicBtn/m_MusicOff:Text+InitConstantText m_Index=30212", "UI/SettingPanel/m_AudioBtn:Text+InitConstantText m_Index=30208",
            "UI/SettingPanel/m_AudioBtn/m_AudioOn:Text+InitConstantText m_Index=30211", "UI/SettingPanel/m_AudioBtn/m_AudioOff:Text+InitConstantText m_Index=30212",
            "UI/SettingPanel/m_WaterFXBtn:Text+InitConstantText m_Index=30209", "UI/SettingPanel/m_WaterFXBtn/m_WaterFXOn:Text+InitConstantText m_Index=30211",
            "UI/SettingPanel/m_WaterFXBtn/m_WaterFXOff:Text+InitConstantText m_Index=30212", "UI/SettingPanel/m_MenuChatBtn:Text+InitConstantText m_Index=30210",
            "UI/SettingPanel/m_MenuChatBtn/m_MenuChatOn:Text+InitConstantText m_Index=30211",
            "UI/SettingPanel/m_MenuChatBtn/m_MenuChatOff:Text+InitConstantText m_Index=30212",
            "UI/SettingPanel/SensitivityText:Text+InitConstantText m_Index=30219", "UI/SettingPanel/m_Slider:Slider m_MinValue=0.01 m_MaxValue=20 m_Value=5",
            "UI/SettingPanel/m_TutorialBtn:Image", "UI/SettingPanel/m_TutorialBtn/TutorialText:Text+InitConstantText m_Index=30151",
            "UI/SettingPanel/m_GiftBagBtn:Text+InitConstantText m_Index=2164", "-UI/SettingPanel/ExchangePanel", "UI/SettingPanel/ExchangePanel/BlackBK",
            "UI/SettingPanel/ExchangePanel/ExchangeTitle", "UI/SettingPanel/ExchangePanel/PlzInputCode", "UI/SettingPanel/ExchangePanel/ExchangeTip",
            "UI/SettingPanel/ExchangePanel/ExchangeCode:InputField", "UI/SettingPanel/ExchangePanel/ECConfirmBtn", "UI/SettingPanel/ExchangePanel/ECConfirmBtn/ECConfirm",
            "UI/SettingPanel/ExchangePanel/ECCancelBtn", "UI/SettingPanel/ExchangePanel/ECCancelBtn/ECCancel",
            "-UI/MainMenuPanel/MailNotify:Text m_Text=!", "UI/MailBoxPanel", "-UI/MailBoxPanel/MailPanelBody", "UI/MailBoxPanel/MailPanelBody/NoMailText",
            "UI/MailBoxPanel/MailPanelBody/DeleteAllBtn", "UI/MailBoxPanel/MailPanelBody/DeleteAllBtn/DelText", "UI/MailBoxPanel/MailPanelBody/DrawAllBtn",
            "UI/MailBoxPanel/MailPanelBody/DrawAllBtn/DrawText", "-UI/MailBoxPanel/MailPanelBody/MailProtoType", "-UI/MailBoxPanel/MailPanelBody/Mail:MailPanel",
            "UI/MailBoxPanel/MailPanelBody/Mail/Content", "-UI/MailBoxPanel/MailPanelBody/Mail/DrawedIcon", "UI/MailBoxPanel/MailPanelBody/Mail/DrawedIcon/DrawedText",
            "UI/MailBoxPanel/MailPanelBody/Mail/DrawBtn", "UI/MailBoxPanel/MailPanelBody/Mail/DrawBtn/DrawBtnText", "UI/MailBoxPanel/MailPanelBody/Mail/DeleteBtn",
            "UI/MailBoxPanel/MailPanelBody/Mail/DeleteBtn/DeleteBtnText",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment0:AttachmentIcon", "-UI/MailBoxPanel/MailPanelBody/Mail/Attachment0/OfficerComponent:OfficerIcon",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment0/OfficerComponent/GoldStarPrototype:Image",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment0/OfficerComponent/GrayStarPrototype:Image",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment1:AttachmentIcon", "-UI/MailBoxPanel/MailPanelBody/Mail/Attachment1/OfficerComponent:OfficerIcon",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment1/OfficerComponent/GoldStarPrototype:Image",
            "UI/MailBoxPanel/MailPanelBody/Mail/Attachment1/OfficerComponent/GrayStarPrototype:Image",
            "UI/GetItemTipsPanel", "-UI/GetItemTipsPanel/UIBody", "UI/GetItemTipsPanel/UIBody/TitleText", "UI/GetItemTipsPanel/UIBody/ContinueText",
            "UI/GetItemTipsPanel/UIBody/CloseBtn", "-UI/GetItemTipsPanel/UIBody/ItemIconProtoType:AttachmentIcon",
            "-UI/GetItemTipsPanel/UIBody/ItemIconProtoType/OfficerComponent:OfficerIcon", "UI/GetItemTipsPanel/UIBody/ItemIconProtoType/OfficerComponent/GoldStarPrototype:Image",
            "UI/GetItemTipsPanel/UIBody/ItemIconProtoType/OfficerComponent/GrayStarPrototype:Image",
            "-UI/TasksPanel", "UI/TasksPanel/Top_Buttons0:Image", "UI/TasksPanel/Top_Buttons0/Logo", "UI/TasksPanel/Top_Buttons0/Text:Text m_Text=Daily",
            "-UI/TasksPanel/Top_Buttons0/Prompt:Text m_Text=!", "UI/TasksPanel/Top_Buttons1:Image", "UI/TasksPanel/Top_Buttons1/Logo",
            "UI/TasksPanel/Top_Buttons1/Text:Text m_Text=Achievements", "-UI/TasksPanel/Top_Buttons1/Prompt:Text m_Text=!",
            "-UI/MainMenuPanel/EventNotify:Text m_Text=!", "-UI/ActivityPanel", "UI/ActivityPanel/CloseBut:Button", "UI/ActivityPanel/Activities_Content",
            "-UI/ActivityPanel/Type1", "UI/ActivityPanel/Type1/actDetail:ActivityDetail", "UI/ActivityPanel/Type1/RewardItems_Content",
            "-UI/ActivityPanel/Type2", "UI/ActivityPanel/Type2/ActOilBgSetting", "UI/ActivityPanel/Type2/SpecialRewardItem:ActivitySpecialRewardItem",
            "UI/ActivityPanel/Type2/SpecialRewardItem/Act_Tip", "UI/ActivityPanel/Type2/SpecialRewardItem/ActReward_Name",
            "UI/ActivityPanel/Type2/SpecialRewardItem/But_NotCompleted:Text m_Text=Locked",
            "UI/ActivityPanel/Type2/SpecialRewardItem/But_NotRewarded:Text m_Text=Wait",
            "UI/ActivityPanel/Type2/SpecialRewardItem/But_AllowRewarded:Button+Text m_Text=Claim",
            "UI/ActivityPanel/Type2/SpecialRewardItem/But_IsRewarded:Text m_Text=Claimed", "-UI/ActivityPanel/Type3",
            "UI/ActivityPanel/Type3/firstPay:FirstPay", "UI/ActivityPanel/Type3/firstPay/ChargeBtn:Button+Text m_Text=Recharge",
            "UI/ActivityPanel/Type3/firstPay/RewardBtn:Button+Text m_Text=Claim", "UI/ActivityPanel/Type3/firstPay/Rewarded:Text m_Text=Claimed",
            "UI/ActivityPanel/Type3/firstPay/FisrtRewardObjList0:ActivityRewardUI", "UI/ActivityPanel/Type3/firstPay/FisrtRewardObjList1:ActivityRewardUI",
            "UI/ActivityPanel/Type3/firstPay/SecondRewardObjList0:ActivityRewardUI", "UI/ActivityPanel/Type3/firstPay/SecondRewardObjList1:ActivityRewardUI",
            "UI/ActivityPanel/Type3/firstPay/First_GrayBtn:Button", "UI/ActivityPanel/Type3/firstPay/First_GrayBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/First_GreenBtn:Button", "UI/ActivityPanel/Type3/firstPay/First_GreenBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/Sceond_GrayBtn:Button", "UI/ActivityPanel/Type3/firstPay/Sceond_GrayBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/Sceond_GreenBtn:Button", "UI/ActivityPanel/Type3/firstPay/Sceond_GreenBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/Third_GrayBtn:Button", "UI/ActivityPanel/Type3/firstPay/Third_GrayBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/Third_GreenBtn:Button", "UI/ActivityPanel/Type3/firstPay/Third_GreenBtn/Text",
            "UI/ActivityPanel/Type3/firstPay/First_Purchased:Text m_Text=Bought", "UI/ActivityPanel/Type3/firstPay/Sceond_Purchased:Text m_Text=Bought",
            "UI/ActivityPanel/Type3/firstPay/Third_Purchased:Text m_Text=Bought", "-UI/ActivityPanel/Type4",
            "UI/ActivityPanel/Type4/cardActCtrl:CardActivityCtrl", "UI/ActivityPanel/Type4/cardActCtrl/RewardList0:CardReward",
            "UI/ActivityPanel/Type4/cardActCtrl/But_FirstGet:Button+Text m_Text=Buy", "-UI/ActivityPanel/Type4/cardActCtrl/But_Reward:Button+Text m_Text=Claim",
            "-UI/ActivityPanel/Type4/cardActCtrl/But_IsRewarded:Text m_Text=Claimed", "-UI/ActivityPanel/Type5",
            "UI/ActivityPanel/Type5/monthSignCtrl:MonthSignCtrl", "UI/ActivityPanel/Type5/monthSignCtrl/DayRewardList0:ActivityRewardUI",
            "UI/ActivityPanel/Type5/monthSignCtrl/DayRewardList1:ActivityRewardUI", "UI/ActivityPanel/Type5/monthSignCtrl/DayRewardList2:ActivityRewardUI",
            "UI/ActivityPanel/Type5/monthSignCtrl/DayRewardList3:ActivityRewardUI", "UI/ActivityPanel/Type5/monthSignCtrl/DayRewardList4:ActivityRewardUI",
            "UI/ActivityPanel/Type5/monthSignCtrl/SignedMarkList0:Text m_Text=Signed",
            "UI/ActivityPanel/Type5/monthSignCtrl/SignedMarkList1:Text m_Text=Signed",
            "UI/ActivityPanel/Type5/monthSignCtrl/SignedMarkList2:Text m_Text=Signed",
            "UI/ActivityPanel/Type5/monthSignCtrl/SignedMarkList3:Text m_Text=Signed",
            "UI/ActivityPanel/Type5/monthSignCtrl/SignedMarkList4:Text m_Text=Signed", "UI/ActivityPanel/Type5/monthSignCtrl/But_Sign:Button+Text m_Text=Sign",
            "UI/ActivityPanel/Type5/monthSignCtrl/But_IsSigned:Text m_Text=Tomorrow", "-UI/ActivityPanel/Type6",
            "UI/ActivityPanel/Type6/mailBindRewardItem:MialBindRewardItem", "UI/ActivityPanel/Type6/mailBindRewardItem/But1_NotCompleted:Text m_Text=Locked",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But1_NotRewarded:Text m_Text=Wait",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But1_AllowRewarded:Button+Text m_Text=Claim",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But1_IsRewarded:Text m_Text=Claimed",
            "UI/ActivityPanel/Type6/mailBindRewardItem/reward1UIObjs0:ActivityRewardUI",
            "UI/ActivityPanel/Type6/mailBindRewardItem/rewrad2UIObjs:ActivityRewardUI", "UI/ActivityPanel/Type6/mailBindRewardItem/TogleButton2:Button",
            "-UI/ActivityPanel/Type6/mailBindRewardItem/Gou2:Text m_Text=x", "UI/ActivityPanel/Type6/mailBindRewardItem/reward3UIObjs:ActivityRewardUI",
            "UI/ActivityPanel/Type6/mailBindRewardItem/TogleButton3:Button", "-UI/ActivityPanel/Type6/mailBindRewardItem/Gou3:Text m_Text=x",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But2_NotCompleted:Text m_Text=Locked",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But2_NotRewarded:Text m_Text=Wait",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But2_AllowRewarded:Button+Text m_Text=Claim",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But2_IsRewarded:Text m_Text=Claimed",
            "UI/ActivityPanel/Type6/mailBindRewardItem/EamilInputField:InputField", "UI/ActivityPanel/Type6/mailBindRewardItem/PlayerEmailText",
            "UI/ActivityPanel/Type6/mailBindRewardItem/But_Bind:Button+Text m_Text=Bind", "UI/ActivityPanel/Type6/mailBindRewardItem/Agree",
            "UI/ActivityPanel/Type6/mailBindRewardItem/Agree/ToggleBtn:Button", "UI/ActivityPanel/Type6/mailBindRewardItem/Agree/Gou:Text m_Text=x",
            "UI/ActivityPanel/Type6/mailBindRewardItem/URL:Text", "UI/ActivityPanel/Type6/mailBindRewardItem/URL/UnderLine:Text",
            "-UI/ActivityPanel/activityConfirmBuyPanel:ActivityConfirmBuyPanel", "UI/ActivityPanel/activityConfirmBuyPanel/Desc",
            "UI/ActivityPanel/activityConfirmBuyPanel/Confirm_But:Button", "UI/ActivityPanel/activityConfirmBuyPanel/Cancel_But:Button",
            "-UI/ActivityGoToStoreCheckPanel:GoToStoreCheckPanel", "UI/ActivityGoToStoreCheckPanel/Confirm_But:Button",
            "UI/ActivityGoToStoreCheckPanel/Cancel_But:Button",
            "ActivityManager", "UI/PopNoticePanel", "-UI/PopNoticePanel/PopPanel", "UI/PopNoticePanel/PopPanel/ButGo:Button+Text m_Text=Go",
            "UI/PopNoticePanel/PopPanel/ButNext:Button+Text m_Text=Next", "UI/PopNoticePanel/PopPanel/ButClose:Button+Text m_Text=Close",
            "UI/PopNoticePanel/PopPanel/Choiced",
            "-UI/ArmorPanel", "UI/ArmorPanel/m_ValueTexts0", "UI/ArmorPanel/m_ValueTexts1", "UI/ArmorPanel/m_ValueTexts2", "UI/ArmorPanel/m_ValueTexts3",
            "UI/ArmorPanel/m_ValueTexts4", "UI/ArmorPanel/m_ValueTexts5", "UI/ArmorPanel/m_AddBtnObjs0", "UI/ArmorPanel/m_AddBtnObjs1",
            "UI/ArmorPanel/m_AddBtnObjs2", "UI/ArmorPanel/m_AddBtnObjs3", "UI/ArmorPanel/m_AddBtnObjs4", "UI/ArmorPanel/m_AddBtnObjs5",
            "UI/ArmorPanel/m_AddBtnObjs6", "UI/ArmorPanel/m_AddBtnObjs7", "UI/ArmorPanel/m_MinusBtnObjs0", "UI/ArmorPanel/m_MinusBtnObjs1",
            "UI/ArmorPanel/m_MinusBtnObjs2", "UI/ArmorPanel/m_MinusBtnObjs3", "UI/ArmorPanel/m_MinusBtnObjs4", "UI/ArmorPanel/m_MinusBtnObjs5",
            "UI/ArmorPanel/m_MinusBtnObjs6", "UI/ArmorPanel/m_MinusBtnObjs7", "UI/ArmorPanel/Lines0", "UI/ArmorPanel/Lines1", "UI/ArmorPanel/Lines2",
            "UI/ArmorPanel/Lines3", "UI/ArmorPanel/Lines4", "UI/ArmorPanel/Lines5", "-UI/ShipPartPanel", "UI/ShipPartPanel/m_TypeNames0",
            "UI/ShipPartPanel/m_TypeNames1", "UI/ShipPartPanel/m_TypeNames2", "UI/ShipPartPanel/m_TypeNames3", "UI/ShipPartPanel/Properties0",
            "UI/ShipPartPanel/Properties0/Row", "UI/ShipPartPanel/Properties0/Row/m_PropertyNameList0:Text",
            "UI/ShipPartPanel/Properties0/Row/m_PropertyValueList0:Text", "UI/ShipPartPanel/Properties1", "UI/ShipPartPanel/Properties1/Row",
            "UI/ShipPartPanel/Properties1/Row/m_PropertyNameList1:Text", "UI/ShipPartPanel/Properties1/Row/m_PropertyValueList1:Text",
            "UI/ShipPartPanel/Properties2", "UI/ShipPartPanel/Properties2/Row", "UI/ShipPartPanel/Properties2/Row/m_PropertyNameList2:Text",
            "UI/ShipPartPanel/Properties2/Row/m_PropertyValueList2:Text", "UI/ShipPartPanel/Properties3", "UI/ShipPartPanel/Properties3/Row",
            "UI/ShipPartPanel/Properties3/Row/m_PropertyNameList3:Text", "UI/ShipPartPanel/Properties3/Row/m_PropertyValueList3:Text",
            "UI/ShipPartPanel/m_ShipTypesImageList0:Image", "UI/ShipPartPanel/m_ShipTypesImageList1:Image", "UI/ShipPartPanel/m_ShipTypesImageList2:Image",
            "UI/ShipPartPanel/m_ShipTypesImageList3:Image", "UI/ShipPartPanel/m_ShipTypesImageList4:Image", "UI/ShipPartPanel/m_ShipTypesImageList5:Image",
            "UI/ShipPartPanel/m_ShipTypesImageList6:Image", "UI/ShipPartPanel/m_ShipTypesImageList7:Image", "UI/ShipPartPanel/m_ShipTypesImageList8:Image",
            "UI/ShipPartPanel/m_ClassShipTrans", "UI/ShipPartPanel/m_ClassShipTrans/GoldShip", "UI/ShipPartPanel/m_ClassShipTrans/ShipMod:RawImage",
            "UI/ShipPartPanel/m_ClassShipTrans/ClassName:Text", "UI/ShipPartPanel/m_ClassShipTrans/Year:Text",
            "UI/ShipPartPanel/m_ClassShipTrans/ShipType:Image", "-UI/ShipPartPanel/m_NotShowTrans", "UI/ShipPartPanel/m_NotShowTrans/Exp",
            "UI/ShipPartPanel/m_NotShowTrans/Exp/Gold:Image", "UI/ShipPartPanel/m_NotShowTrans/Exp/Normal:Image",
            "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel", "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/0:Image",
            "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/1:Image", "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/2:Image",
            "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/3:Image", "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/4:Image",
            "UI/ShipPartPanel/m_NotShowTrans/InstalledLevel/5:Image", "-UI/ShipPartPanel/m_ShipPartItemPrefab", "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK",
            "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/NotInstalled", "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/Installed",
            "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/Icon:RawImage", "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/Name:Text",
            "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/Mask", "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/Lock",
            "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/JinDu", "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/JinDu/Image:Image",
            "UI/ShipPartPanel/m_ShipPartItemPrefab/ClickBK/JinDu/Text:Text", "UI/ShipPartPanel/m_ItemGrid:GridLayoutGroup",
            "UI/ShipPartPanel/m_ItemGrid/m_ShipItemParent", "-UI/ShipPartPanel/m_DevelopPartObj", "UI/ShipPartPanel/m_DevelopPartObj/m_DevelopPartTitle:Text",
            "UI/ShipPartPanel/m_DevelopPartObj/m_DevelopPartDesc:Text", "UI/ShipPartPanel/m_DevelopPartObj/m_NeedCostValue:Text",
            "UI/ShipPartPanel/m_DevelopPartObj/m_NowCostObj", "UI/ShipPartPanel/m_DevelopPartObj/m_NowCostObj/m_NowCostValue1:Text",
            "UI/ShipPartPanel/m_DevelopPartObj/m_NowCostObj/Cost2", "UI/ShipPartPanel/m_DevelopPartObj/m_NowCostObj/Cost2/m_NowCostIcon2:Image",
            "UI/ShipPartPanel/m_DevelopPartObj/m_ExpLessTips", "UI/ShipPartPanel/m_DevelopPartObj/m_DevelopPartConfirm",
            "UI/ShipPartPanel/m_DevelopPartObj/m_DevelopPartCancel", "-UI/ShipPartPanel/m_InstallPartBox",
            "UI/ShipPartPanel/m_InstallPartBox/m_InstallPartName:Text", "UI/ShipPartPanel/m_InstallPartBox/m_InstallPartPropertyName:Text",
            "UI/ShipPartPanel/m_InstallPartBox/m_InstallPartMoneyValue:Text", "UI/ShipPartPanel/m_InstallPartBox/m_InstallPartConfirm",
            "UI/ShipPartPanel/m_InstallPartBox/m_InstallPartCancel", "-UI/ShipPartPanel/m_ExchangeExpsObj",
            "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsCostValue:Text", "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsInput:Text",
            "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsAdd1", "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsAdd10",
            "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsMax", "UI/ShipPartPanel/m_ExchangeExpsObj/m_ExchangeExpsConfirm",
            "-UI/ShipPartPanel/m_SkillSmallObj", "UI/ShipPartPanel/m_SkillSmallObj/m_SkillSmallIcons0:RawImage", "UI/ShipPartPanel/m_SkillSmallObj/m_SkillSmallIcons1:RawImage",
            "UI/ShipPartPanel/m_SkillSmallObj/m_SkillSmallIcons2:RawImage", "UI/ShipPartPanel/m_SkillSmallObj/m_SkillSmallIcons3:RawImage", "-UI/ShipPartPanel/m_SkillInfoBox",
            "UI/ShipPartPanel/m_SkillInfoBox/m_SkillInfoBoxMask", "UI/ShipPartPanel/m_SkillInfoBox/m_SkillInfoIcon:RawImage",
            "UI/ShipPartPanel/m_SkillInfoBox/m_SkillInfoName:Text", "UI/ShipPartPanel/m_SkillInfoBox/m_SkillInfoDesc:Text",
            "-UI/LookWeaponPanel m_WeaponColorList=[{},{},{},{},{},{}] m_WeaponIconList=[null,null,null,null] m_AMainGunObj=null", "UI/CoatingPanel", "-UI/AircraftPanel", "UI/AircraftPanel/m_Confirm",
            "-UI/ShipUnlockPanel", "-UI/DetailShipInfoPanel",
            "DelayHideChangeScenePanel" }.Concat(StorePanels()).Concat(s_Social).Concat(BattlePanels()).ToArray(),
        ["BattleMap01"] = BattleMap().ToArray(),
        // The tutorial: TutorialPlayer plays its steps in order (each a StepHelper starting its CinemaPlayers: the officer's lines, then a check
        // that waits for the player's tap on the HUD); after the drills its step is TutorialManager's Step1, whose stages then follow one another
        // (StepNCtrl: the fleet, the enemy, look, telescope, lock, aim, fire) until Step7 hands back; TutorialManager's end is SceneToEnd.
        // The HUD's weapon parts are the battle's; its speed bar shows no ship's name (the tutorial sets no observer) and the battle settings
        // panel the bar asks for is there hidden, with no battle scene manager.
        ["Tutorial"] = new[] { "MainCamera:Camera tag=MainCamera", "TutorialCamera ruler=null lockedTarget=null",
            "TutorialManager StepParent=\"TutorialManager\" MarkerParent=\"UI/Markers\" TutorialShipsPrefab=[\"ShipPrefabs/Cruiser\",\"ShipPrefabs/Destroyer\"] WoErKe_Rot={\"x\":0,\"y\":270,\"z\":0} StepList=["
            + string.Join(",", Enumerable.Range(0, 8).Select(i => "\"TutorialManager/Step" + i + "\"")) + "]", "-TutorialManager/Step0", "-TutorialManager/Step1:Step1Ctrl",
            "-TutorialManager/Step2:Step2Ctrl", "-TutorialManager/Step3:Step3Ctrl", "-TutorialManager/Step4:Step4Ctrl", "-TutorialManager/Step5:Step5Ctrl", "-TutorialManager/Step6:Step6Ctrl",
            "-TutorialManager/Step7:StepHelper StartPlayList=[\"TutorialManager/Step7/Done\"]", "-TutorialManager/Step7/Done:WaitTime Duration=3 NextStep=Next",
            "-ShipPrefabs", TutorialShip("Cruiser"), TutorialShip("Destroyer"),
            "-TutorialManager/markerObject:TutorialMaker targetShip=null",
            "TutorialSoundManager:TutorialSoundManager+AudioSource OfficerClips=[{},{},{},{},{},{},{},{},{},{},{},{},{}]", "TutorialSoundManager/BackGroundMusic:AudioSource", "UI:UIManager", "-UI/Officer:TutorialOffiecrCtrl", "-UI/Dialog:TutorialDialog+Animation", "UI/Dialog/Text:Text",
            "-UI/SceneEndMenu:TutorialSceneEndMenu", "UI/SceneEndMenu/Button_EnterGame:Button", "UI/SceneEndMenu/Button_EnterGame/Text:Text+InitConstantText m_Index=30007",
            "-UI/ProgressMenu:TutorialProgressMenu", "UI/ProgressMenu/Button_GoingOn:Button", "UI/ProgressMenu/Button_GoingOn/Text:Text+InitConstantText m_Index=30152",
            "UI/ProgressMenu/Button_Exit:Button", "UI/ProgressMenu/Button_Exit/Text:Text+InitConstantText m_Index=30153",
            "UI/CtrlUI:WeaponControl HEAP=[{},{}]", "-UI/CtrlUI/ShootModeBtn:Image+Button", "UI/CtrlUI/AimerSystem:GunAimer gunAimers=[] TorpAimers=[]",
            "-UI/WeaponIcon:BattleWeaponIcon m_WeaponIconSprites=[{},{},{},{},{}] m_WeaponIconOnSprites=[{},{},{},{},{}] m_AttackWeaponIconList=[{},{},{},{},{}]",
            "UI/WeaponIcon/m_WeaponButton:Image+Button", "-UI/WeaponIcon/m_WeaponBtnPrefab:Image",
            "UI/CtrlUI/FireButton:Image+Button", "UI/CtrlUI/FireButton/Text:Text+InitConstantText m_Index=30154",
            "UI/CtrlUI/BulletTypeBtn:Image+Button", "UI/CtrlUI/BulletTypeBtn/BulletType:Text", "UI/Telescope:Image+Button",
            "UI/Telescope/Text:Text+InitConstantText m_Index=30155", "-UI/finger", "UI/finger/Text:Text+InitConstantText m_Index=30158", "-UI/SkipBut:Button",
            "UI/SkipBut/Text:Text+InitConstantText m_Index=30150",
            "-UI/ShipSpeedControl2 m_IsInTutorial=true", "UI/ShipSpeedControl2/m_SpeedBtns0", "UI/ShipSpeedControl2/m_SpeedBtns1",
            "UI/ShipSpeedControl2/m_SpeedBtns2", "UI/ShipSpeedControl2/m_SpeedBtns3", "UI/ShipSpeedControl2/m_SpeedBtns4", "UI/ShipSpeedControl2/m_SpeedBtns5",
            "UI/ShipSpeedControl2/m_SpeedBtns6", "UI/ShipSpeedControl2/m_SpeedBtns7", "UI/ShipSpeedControl2/m_SpeedBtns8", "UI/ShipSpeedControl2/m_SpeedBtns9",
            "UI/ShipSpeedControl2/Text:Text+InitConstantText m_Index=30156", "-UI/JoyStick", "UI/JoyStick/JoyBase",
            "UI/JoyStick/JoyBase/JoyControl:DragUI", "UI/JoyStick/Text:Text+InitConstantText m_Index=30157", "-UI/SpeedControl ShipName=null",
            "-UI/BattleSettingPanel m_SceneManage=null", "-UI/TurningIndicator:TutorialTurningIndicator",
            "UI/Markers", "-UI/PerspectivePrompt:TutorialPerspectivePrompt+Animation", "-UI/TelescopeBut:TutorialTelescopeButCtrl",
            "UI/TelescopeBut/Text:Text+InitConstantText m_Index=30155", "-UI/Crosshair_Main:TutorialCrossShair position={\"x\":640,\"y\":360,\"z\":0}", "-UI/LockedEnemyClickZone:TutorialLockedEnemyClickZone",
            "-UI/GunDirPrompt:TutorialGunDirPrompt+Animation", "UI/FingerHint", "-UI/FingerHint/Finger:TutorialFingerCtrl", "-UI/CtrlUI/Reload",
            "-UI/TutorialOfficer:OfficerPanelCtrl Posts=[\"UI/TutorialOfficer/Post0\",\"UI/TutorialOfficer/Post1\"]", "UI/TutorialOfficer/Post0:RawImage",
            "UI/TutorialOfficer/Post1:RawImage", "UI/TutorialOfficer/NameText:Text", "UI/TutorialOfficer/DialogText:Text", "UI/TutorialOfficer/TipText:Text",
            "-UI/VictoryOfficer:OfficerPanelCtrl Posts=[\"UI/VictoryOfficer/Post0\",\"UI/VictoryOfficer/Post1\"]", "UI/VictoryOfficer/Post0:RawImage",
            "UI/VictoryOfficer/Post1:RawImage", "UI/VictoryOfficer/NameText:Text", "UI/VictoryOfficer/DialogText:Text", "UI/VictoryOfficer/TipText:Text",
            "Tutorial:TutorialPlayer StepList=[\"Tutorial/Briefing\",\"Tutorial/Helm\",\"Tutorial/Aim\",\"Tutorial/Fire\",\"Tutorial/Ammo\",\"TutorialManager/Step1\",\"Tutorial/Victory\"]",
            "-Tutorial/Briefing:StepHelper StartPlayList=[\"Tutorial/Briefing/Officer\"]", "-Tutorial/Briefing/Officer:Step1_Officer Stepid=3 NextStep=Next",
            "-Tutorial/Helm:StepHelper StartPlayList=[\"Tutorial/Helm/Officer\"]", "-Tutorial/Helm/Officer:Step1_Officer Stepid=4 NextStep=Next",
            "Tutorial/Helm/RuddersChoicePanel:TutorialRudderChoicePanel", "Tutorial/Helm/RuddersChoicePanel/Rudder1:Button",
            "Tutorial/Helm/RuddersChoicePanel/Rudder1/Text:Text+InitConstantText m_Index=30156", "Tutorial/Helm/RuddersChoicePanel/Rudder2:Button",
            "Tutorial/Helm/RuddersChoicePanel/Rudder2/Text:Text+InitConstantText m_Index=30157",
            "-Tutorial/Aim:StepHelper StartPlayList=[\"Tutorial/Aim/Officer\"]", "-Tutorial/Aim/Officer:Step1_Officer Stepid=5 NextStep=Continue NextPlayList=[\"Tutorial/Aim/Check\"]",
            "-Tutorial/Aim/Check:PressTelescopeCheck UIButton=\"UI/Telescope\" NextStep=Next",
            "-Tutorial/Fire:StepHelper StartPlayList=[\"Tutorial/Fire/Officer\"]", "-Tutorial/Fire/Officer:Step1_Officer Stepid=6 NextStep=Continue NextPlayList=[\"Tutorial/Fire/Check\"]",
            "-Tutorial/Fire/Check:FireCheck CL1_shipPlayer=\"Tutorial/Fire/Target\" NextStep=Next", "Tutorial/Fire/Target:ShipPlayer _ship=null speedCtrl=null StartPos={\"x\":0,\"y\":0,\"z\":1500}",
            "Tutorial/Fire/Spawner:ShipSpawner ShipClass=1 team=1 playerName=Target shipObj=null ships=[\"Tutorial/Fire/Target\"] lookObj=[] snapObj=[] PlayerShip=[]",
            "UI/KillMessage", "UI/KillMessage/GridRoot", "-UI/KillMessage/HitMessage:KillMessageSlot _digitSpriteList=[{},{},{},{},{},{},{},{},{},{}]",
            "UI/KillMessage/HitMessage/Message:Text+InitConstantText m_Index=2163", "UI/KillMessage/HitMessage/IconAnime:RawImage+AnimatedUI",
            "-Tutorial/Ammo:StepHelper StartPlayList=[\"Tutorial/Ammo/Officer\"]", "-Tutorial/Ammo/Officer:Step1_Officer Stepid=7 NextStep=Continue NextPlayList=[\"Tutorial/Ammo/Check\"]",
            "-Tutorial/Ammo/Check:PressUICheck UIButton=\"UI/CtrlUI/BulletTypeBtn\" NextStep=Next",
            "-Tutorial/Victory:StepHelper StartPlayList=[\"Tutorial/Victory/Officer\"]",
            "-Tutorial/Victory/Officer:Step6_Officer TutorialOfficer=\"UI/VictoryOfficer\" weaponCtrl=\"UI/CtrlUI\" Duration=15 NextStep=End",
            "SkipButCtrl StartTime=1", "TutorialProgressCtrl TimeUint=60", "HideChangeScenePanel" },
    };

    // A ship the tutorial's manager copies, as its prefab holds it (no planes, smoke or deck of its own): the hull of a class from the ship data and
    // the guns of the class's default set in their places, as ShipSpawner mounts them (TutorialShips); ShipSelfActive readies each copy.
    static string TutorialShip(string name)
    {
        // Returns one Build entry: the prefab object under ShipPrefabs with four scripts. The
        // values null and [] are recorded as set, so Placeholder.Fill leaves those fields alone
        // and TutorialShips can assign shipData and shipElements itself. shipManager is a quoted
        // JSON string, so SceneObject resolves it to the entry's own object. Build splits an entry
        // on spaces, so no value here may contain one. For "Cruiser" the path is
        // "ShipPrefabs/Cruiser", the key TutorialShips later looks up, and the entry must follow
        // "-ShipPrefabs" in the list.
        return "ShipPrefabs/" + name + ":Wars_ShipLocalValue+Wars_ShipManager+TutorialEnemyCheckBullets+ShipSelfActive HitNum=100 shipManager=\"ShipPrefabs/" + name + "\""
            + " shipData=null shipElements=null HangerAnimationManager=null deckUI=null smokePoint=null FlyingSquads=[] AAGuns=[] smokePool=[]"
            + " CarriedPlaneData=[] CarriedPlaneWeaponData=[]";
    }

    // The data's part of the tutorial's ship prefabs (the data is loaded by then): the cruiser an Omaha (class 7), the destroyer a Farragut (class 6).
    static void TutorialShips(Dictionary<string, GameObject> scene)
    {
        // Runs only for the Tutorial scene, after Link and Fill and before any object is switched
        // on, so the ships' scripts find their data and guns in place when they wake. Each pair is
        // a prefab name from the Tutorial list and the class number passed to
        // Wars_Values.ShipInfo.
        foreach (var kind in new[] { ("Cruiser", 7), ("Destroyer", 6) })
        {
            // The key must match the path TutorialShip built. A missing key throws
            // KeyNotFoundException out of Build.
            Wars_ShipLocalValue ship = scene["ShipPrefabs/" + kind.Item1].GetComponent<Wars_ShipLocalValue>();
            // The inspector value left this field null, so this call supplies the class data that
            // every step below reads.
            ship.shipData = Wars_Values.ShipInfo(kind.Item2);
            // The class's hull is loaded under the ship and must carry ShipElements. Its gunPos
            // list gives the mount points the loop reads; if the hull lacks that script,
            // shipElements is null and the first mount's position cannot be read.
            ship.shipElements = ShipPart(ship, ship.shipData.objectPath).GetComponent<ShipElements>();
            // Only the first entry of the class's shipData list is used. Its defaultGunMounted
            // holds one gun number per mount. A class with 4 of them gets a gunMounted array of 4
            // and reads gunPos[0] through gunPos[3], so gunPos must have at least that many
            // entries.
            int[] guns = ship.shipData.shipData[0].defaultGunMounted;
            ship.gunMounted = new Wars_LocalGunData[guns.Length];
            for (int i = 0; i < guns.Length; i++)
            {
                // Each gun becomes a child of the ship itself, not of its mount. It is parented
                // with its local values kept and then moved to the mount's world position, so its
                // rotation stays the loaded part's own.
                GameObject gun = ShipPart(ship, Wars_Values.GunInfo(guns[i]).objectPath);
                gun.transform.position = ship.shipElements.gunPos[i].position;
                (ship.gunMounted[i] = gun.AddComponent<Wars_LocalGunData>()).gunData = Wars_Values.GunInfo(guns[i]);
                gun.AddComponent<Wars_NavalGun>();
            }
        }
    }

    /// <summary>
    /// Loads a part by path as an object asset and puts it under the ship without keeping world
    /// values, so its stored local position and rotation become offsets from the ship. The result
    /// is cast to GameObject, so any other asset type throws InvalidCastException. These parts
    /// never enter Build's map, so Link, Fill and the activation passes don't touch them.
    /// </summary>
    static GameObject ShipPart(Component ship, string path)
    {
        var part = (GameObject)Wars_Values.LoadObject(LoadAssetType.objects, path);
        part.transform.SetParent(ship.transform, false);
        return part;
    }

    // The parts of the game's prefabs that a blank placeholder can't guess, by script ("Path/Name:Component", "-": starts hidden, "-.": the prefab itself): an officer
    // icon's star prototypes are images and its badges hold their texts; a panel's views lie in the body it shows and hides.
    static readonly Dictionary<string, string[]> s_Parts = new Dictionary<string, string[]>
    {
        // The weapons screen: the ship's mounts by type and their labels, and the refit panel choosing a gun and its shells.
        ["LookWeaponPanel"] = new[] { "m_ReturnBtnObj:Button", "m_GoldValue:Text", "m_SilverValue:Text", "m_SelectBKTrans", "m_SelectBKBtn", "ShipGunPanel",
            "-ShipGunPanel/ShipGunPrefab:ShipGunWeap", "m_LabelParentObj", "-m_WeaponLabel:WeaponLable", "-m_RefitPanel:RefitPanel" }
            .Concat(Enumerable.Range(0, 4).SelectMany(i => new[] { "-m_WeaponTypeItems" + i + ":Button",
                "m_WeaponTypeItems" + i + "/Text:Text+InitConstantText m_Index=" + new[] { 403, 404, 405, 408 }[i], "m_LabelParentObj/m_AllLabelParent" + i })).ToArray(),
        ["ShipGunWeap"] = new[] { "ShipGunicon:RawImage", "NullText:Text", "Num:Text", "-Lock:Image" },
        ["WeaponLable"] = new[] { "m_BK:Image", "m_Icon:Image", "m_Num:Text" },
        ["RefitPanel"] = new[] { "Tittle:Text", "CloseBtn:Button", "AttriTitle:Text", "Names", "-Names/LeftWeapAttritexNamePrefab:Text", "Values",
            "-Values/LeftWeapAttritexValuePrefab:Text", "ExcisionNameText:Text", "ExcisionValueTex:Text", "HighexplosiveName:Text", "HighexplosiveMinus:Button",
            "HighexplosiveValue:Text", "HighexplosiveAdd:Button", "Bbtn", "Bbtn/ArmourpiercingName:Text", "Bbtn/ArmourpiercingMinus:Button",
            "Bbtn/ArmourpiercingValue:Text", "Bbtn/ArmourpiercingAdd:Button", "AllSetbtn:Toggle", "AllSetbtn/AllSetbtnName:Text", "AllSetDescribe:Text", "Guns",
            "-Guns/ShipGunPrefab:ShipGunWeap", "SelectGunBKTrans", "WeaponName:Text", "UsingText:Text", "Pricetex:Text", "SellValue:Text", "SureClick:Button",
            "SureClick/Text:Text" },
        // The aircraft screen: the ship's plane sets, the planes its class takes and their weapons, each a copy of its hidden prototype.
        ["AircraftPanel"] = new[] { "m_PlaneItemPrefab", "m_PlaneSetPrefab" }.SelectMany(p => new[] { "-" + p, p + "/Temp", p + "/Temp/Null", p + "/Temp/Icon:RawImage",
            p + "/Temp/BK", p + "/Temp/Index:Text" }).Concat(new[] { "-m_PlaneWeaponPrefab:AircraftWeaponItem", "m_CanUsedWeaponTextList0:Text", "m_CanUsedWeaponTextList1:Text" }).ToArray(),
        // The coating screen: the paints of the ship's class, the chosen one's card (buy, apply) and the filter.
        ["CoatingPanel"] = new[] { "HideAllBtn:Button", "HideAllBtn/HideAllBtnBg:Image", "m_CoatingPanel", "m_CoatingPanel/Coatingbtn:Button",
            "m_CoatingPanel/Coatingbtn/Text:Text", "m_CoatingPanel/FlagBtn:Button", "m_CoatingPanel/FlagBtn/Text:Text", "m_CoatingPanel/Down",
            "m_CoatingPanel/Down/HideAndShowBtn:Button", "m_CoatingPanel/Down/Slectbtn:Button", "m_CoatingPanel/Down/Slectbtn/SlectStateTex:Text",
            "m_CoatingPanel/Down/m_ScrollView:ScrollRect", "m_CoatingPanel/Down/m_ScrollView/m_Content:GridLayoutGroup",
            "m_CoatingPanel/Down/m_ScrollView/m_Content/SelectItemPrefab:CoatingSlectItem", "m_CoatingPanel/Down/SlectStateBg:Image",
            "m_CoatingPanel/mid_CoatingPanel:MidCoatingPanel", "SlectPanelBg:Image", "SlectPanelBg/mid_SlectPanel:MidSelectPanel" },
        ["CoatingSlectItem"] = new[] { "Icon:RawImage", "SmallBg", "SmallBg/MoneyIcon:Image", "SmallBg/MoneyNum:Text", "UsedState:Text" },
        ["MidCoatingPanel"] = new[] { "Name:Text", "CloseBtn:Button", "Icon:RawImage", "Attribute:Text", "LiftTimeTex:Text", "OutofdateTime:Text",
            "DownBtn:Button+Image", "DownBtn/DownBtnBg:Image", "DownBtn/DownBtnnum:Text", "DownBtn/UesedTex:Text" },
        ["MidSelectPanel"] = new[] { "LeftTittle:Text", "RightTittle:Text" }.Concat(Enumerable.Range(0, 6).SelectMany(i => new[] {
            (i < 3 ? "ListToggleLeft" + i : "ListToggleRight" + (i - 3)) + ":Toggle", (i < 3 ? "ListToggleLeft" + i : "ListToggleRight" + (i - 3)) + "/BtnLabel" + i + ":Text" })).ToArray(),
        ["OfficerIcon"] = new[] { "GoldStarPrototype:Image", "GrayStarPrototype:Image", "-IsNewIcon:Image", "IsNewIcon/NewText:Text", "-InUseIcon",
            "InUseIcon/InUseText:Text", "-SelectedIcon", "SelectedIcon/SelectedText:Text", "-HideIconObj", "HideIconObj/ClickToSelectText:Text",
            "HideIconObj/LockedText:Text" },
        // A sort menu: its options (a check mark on the chosen one) and the background that closes it.
        ["SortMenu"] = new[] { "BKButton", "Body", "Body/TitleText:Text" }.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "Body/SortList" + i + ":CheckBox",
            "Body/SortList" + i + "/EnablePic:Text m_Text=x", "Body/SortTextList" + i + ":Text" })).ToArray(),
        ["OfficerInventoryPanel"] = new[] { "PanelBody", "PanelBody/FilterField", "PanelBody/FilterField/FilterButton", "PanelBody/FilterField/FilterJobText:Text",
            "PanelBody/FilterField/FilterCountryText:Text", "PanelBody/SortField", "PanelBody/SortField/SortButton", "PanelBody/SortField/NowSortText:Text",
            "PanelBody/FilterField2", "PanelBody/FilterField2/FilterButton2", "PanelBody/FilterField2/FilterJobText2:Text", "PanelBody/SortField2",
            "PanelBody/SortField2/SortButton2", "PanelBody/SortField2/NowSortText2:Text",
            "PanelBody/NormalBottomUI", "PanelBody/NormalBottomUI/GoDraw", "PanelBody/NormalBottomUI/GoDraw/GoDrawCardText:Text",
            "PanelBody/NormalBottomUI/GoCollectionBook", "PanelBody/NormalBottomUI/GoCollectionBook/GoCollectionBookText:Text",
            "PanelBody/NormalBottomUI/GoDismissBtn", "PanelBody/NormalBottomUI/GoDismissBtn/Dismiss:Text", "-PanelBody/DismissBottomUI",
            "PanelBody/DismissBottomUI/DismissSelect:Text", "PanelBody/DismissBottomUI/DismissNumber:Text", "PanelBody/DismissBottomUI/DismissConfirmBtn",
            "PanelBody/DismissBottomUI/DismissConfirmBtn/DismissConfirmBtnText:Text", "PanelBody/DismissBottomUI/DismissCancelBtn",
            "PanelBody/DismissBottomUI/DismissCancelBtn/DismissCancelBtnText:Text", "-PanelBody/IconPrototype:OfficerIcon", "-DismissUI:DismissPanel" },
        ["IDCardPanel"] = new[] { "BlackBK", "Body", "Body/IDCardTitle:Text", "Body/DetailBtn", "Body/DetailBtn/DetailText:Text", "Body/UpgradeBtn",
            "Body/UpgradeBtn/UpgradeText:Text", "Body/TabPic0:Image", "Body/TabPic1:Image", "Body/CancelButton", "Body/HalfBodyIcon:OfficerIcon", "Body/DetailUI",
            "Body/DetailUI/Title:Text", "Body/DetailUI/LevelText:Text", "Body/DetailUI/JobText:Text", "Body/DetailUI/NationText:Text",
            "Body/DetailUI/SkillfulText:Text", "Body/DetailUI/SkillfulShipText:Text", "Body/DetailUI/ExpValue:Text", "Body/DetailUI/SkillfulValue:Text",
            "Body/DetailUI/ForMaterialText:Text", "Body/DetailUI/Property0/PropertyTextList0:Text", "Body/DetailUI/Property0/PropertyQualityTextList0:Text",
            "Body/DetailUI/Property1/PropertyTextList1:Text", "Body/DetailUI/Property1/PropertyQualityTextList1:Text", "Body/DetailUI/AboardButton",
            "Body/DetailUI/AboardButton/AboardText:Text", "Body/DetailUI/GoShipButton", "Body/DetailUI/GoShipButton/GoShipText:Text", "Body/UpgradeUI",
            "Body/UpgradeUI/BeforeIcon:OfficerIcon", "Body/UpgradeUI/AfterIcon:OfficerIcon", "Body/UpgradeUI/UpgradeTitle:Text", "Body/UpgradeUI/MaterialTitle:Text",
            "Body/UpgradeUI/LevelText2:Text", "Body/UpgradeUI/Property0/PropertyTextList20:Text", "Body/UpgradeUI/Property1/PropertyTextList21:Text",
            "Body/UpgradeUI/CostText:Text", "Body/UpgradeUI/Cost:Text", "Body/UpgradeUI/MaterialIconList0:AttachmentIcon",
            "Body/UpgradeUI/LevelRequireText:Text", "Body/UpgradeUI/LevelRequire:Text",
            "Body/UpgradeUI/OfficerMaterialIcon:OfficerIcon", "Body/UpgradeUI/SelectOfficerButton", "Body/UpgradeUI/SelectOfficerButton/SelectBtnText:Text",
            "Body/UpgradeUI/ConfirmUpgradeButton", "Body/UpgradeUI/ConfirmUpgradeButton/ConfirmUpgradeButtonText:Text", "-SelectMUI:SelectMaterialPanel",
            "-SKWarningUI:SkillfulWarningPanel" },
        ["SelectMaterialPanel"] = new[] { "-IconProtoType:OfficerIcon" },
        ["AttachmentIcon"] = new[] { "-OfficerComponent:OfficerIcon" },
        ["ShipOfficerPanel"] = new[] { "_tabList0", "_tabList0/Tab1Text:Text", "_tabList1", "_tabList1/Tab2Text:Text", "-OfficerSlotPrototype:OfficerSlotPanel" },
        ["OfficerSlotPanel"] = new[] { "HalfBodyPic:OfficerIcon", "InfoBoard", "InfoBoard/LvText:Text", "InfoBoard/SkillfulText:Text", "InfoBoard/SkillfulValue:Text",
            "InfoBoard/ExpValue:Text", "InfoBoard/SkillText:Text", "InfoBoard/Property0/PropertyTextList0:Text", "InfoBoard/Property1/PropertyTextList1:Text",
            "RemoveOfficer", "RemoveOfficer/RemoveOfficerText:Text", "ChangeOfficer", "ChangeOfficer/ChangeOfficerText:Text" },
        ["TechTreePanel"] = Enumerable.Range(0, 3).SelectMany(i => new[] { "m_NationTransList" + i, "m_NationTransList" + i + "/BK:Button",
            "m_NationTransList" + i + "/Icon:Image", "m_NationTransList" + i + "/Name:Text", "m_NationTransList" + i + "/Year:Text",
            "-m_NationGridList" + i + ":VerticalLayoutGroup", "m_NationGridList" + i + "/Ships" + i }).Append(". m_NationOrderInfoList=["
            + string.Join(",", Enumerable.Range(0, 3).Select(i => "{\"nationID\":" + i + ",\"nationIcon\":\"m_NationTransList" + i + "/Icon\"}")) + "]").ToArray(),
        ["TechTreeShipItem"] = new[] { "-.", "m_ClickBK:Button", "m_LockObj", "m_LockObj/Lock:Text+InitConstantText m_Index=2246" },
        ["ShipUnlockPanel"] = Enumerable.Range(0, 10).Select(i => "m_ShipPropertyList" + i + ":Text").Concat(new[] { "m_ShipClassName:Text", "m_UnlockBtn:Button",
            "m_UnlockBtn/Text:Text+InitConstantText m_Index=2171", "m_BuyBtn:Button", "m_BuyBtn/Text:Text+InitConstantText m_Index=2172", "-m_BuyWinObj",
            "m_BuyWinObj/m_BuyWinTitle:Text", "m_BuyWinObj/m_BuyWinNowHave:Text", "m_BuyWinObj/m_BuyWinPrice:Text", "m_BuyWinObj/m_BuyWinSurplus:Text",
            "m_BuyWinObj/m_BuyWinCancel", "m_BuyWinObj/m_BuyWinBuyBtn:Button", "-m_UnlockWinObj", "m_UnlockWinObj/m_UnlockWinTitle:Text",
            "m_UnlockWinObj/m_UnlockGoldTrans", "m_UnlockWinObj/m_UnlockGoldTrans/m_UnlockWinClickBkG:Button", "m_UnlockWinObj/m_UnlockGoldTrans/m_UnlockWinPriceG:Text",
            "m_UnlockWinObj/m_UnlockGoldTrans/m_UnlockWinSurplusG:Text", "m_UnlockWinObj/m_UnlockSilverObj", "m_UnlockWinObj/m_UnlockSilverObj/m_UnlockWinClickBkN:Button",
            "m_UnlockWinObj/m_UnlockSilverObj/m_UnlockWinPriceNYuanText:Text", "m_UnlockWinObj/m_UnlockSilverObj/m_UnlockWinPriceNYuanValue:Text",
            "m_UnlockWinObj/m_UnlockSilverObj/m_UnlockWinSurplusN:Text", "m_UnlockWinObj/m_UnlockSilverTips", "m_UnlockWinObj/m_Prompt:Text",
            "m_UnlockWinObj/m_UnlockWinClose", "m_UnlockWinObj/m_UnlockWinConfirmBtn:Button", "m_UnlockWinObj/m_UnlockBtn_Gray" }).ToArray(),
        ["DetailShipInfoPanel"] = Enumerable.Range(0, 15).SelectMany(i => new[] { "Row" + i + "/InfoTitleText" + i + ":Text", "Row" + i + "/InfoValueText" + i + ":Text" })
            .Concat(new[] { "ShipName:Text", "SellBtn:Button", "SellBtn/ShipBtnText:Text" }).ToArray(),
        ["BattleResultPanel"] = new[] { "m_MainBtn/Text:Text", "m_DetailBtn/Text:Text", "m_ShipManBtn/Text:Text", "-m_RewardItemPrefab:BattleResultGoodsItem",
            "m_DetailUIObj/m_GridTrans", "-m_ResultMemPrefab:ResultMemberItem" }
            .Concat(new[] { ("m_ShipTypesImageList", 13), ("m_DamageNumImages", 7), ("m_NumImages", 10), ("m_MvpImages", 2), ("m_ExpressionTypeImages", 4) }
                .SelectMany(l => Enumerable.Range(0, l.Item2).Select(i => l.Item1 + i + ":Image")))
            .Concat(Enumerable.Range(0, 4).SelectMany(i => new[] { "-m_ExpressionTrans" + i, "m_ExpressionTrans" + i + "/Icon:Image", "m_ExpressionTrans" + i + "/Num:Text" })).ToArray(),
        // A player's row of the results' details: the places' icons of the first three, the MVP's of the winners and losers.
        ["ResultMemberItem"] = Enumerable.Range(0, 3).Select(i => "m_NumIconList" + i + ":Image").Concat(Enumerable.Range(0, 2).Select(i => "m_MvpImages" + i + ":Image")).ToArray(),
        ["MinimapPanel"] = new[] { "-deployContentCtrl:MinimapBotDeployContentCtrl", "-mapCapturePointPrefab:MinmapCapturePointSelfCtrl", "-ShipTagPrefab:MinimapShipTag",
            ". ScenePromptPrefabList=[" + string.Join(",", Enumerable.Range(0, 4).Select(i => "\"-ScenePromptPrefabList" + i + ":ScenePromptSelfCtrl\"")) + "] MapPrmoptPrefabList=["
            + string.Join(",", Enumerable.Range(0, 4).Select(i => "\"-MapPrmoptPrefabList" + i + ":MiniPromptSelfCtrl\"")) + "]" },
        // The map's commands: up, right, down, left and cancel, shown where the finger is held.
        ["MinimapCommandPanel"] = new[] { "-CommandBtnParent", ". CommandBtnList=[" + string.Join(",", Enumerable.Range(0, 5).Select(i => "\"CommandBtnParent/CommandBtnList" + i + ":Button\"")) + "]" }
            .Concat(Enumerable.Range(0, 5).Select(i => "-CommandBtnParent/CommandBtnList" + i + "/Choiced")).ToArray(),
        ["MinimapShipTag"] = new[] { ". ShipTypeList=[" + string.Join(",", Enumerable.Repeat("{}", 13)) + "]" },
        ["MinmapCapturePointSelfCtrl"] = new[] { ". IconList=[{},{},{},{},{},{}]", "PointObj:Image", "AddScoreText:Text", "Status0/Fill:Image", "Status1/Fill:Image", "SpecStatus/Fill:Image" },
        // The smoke screen's particles, with their renderer (a plain Renderer stands for the particle system's own) whose bounds the smoke's box follows.
        ["PullSmoke"] = new[] { "Partical:ParticleSystem+Renderer" },
        ["CollectionBookPanel"] = new[] { "Body", "Body/Unlocked:Text", "Body/UnlockedNumber:Text", "Body/FilterButton", "Body/FilterButton/FilterJobText:Text",
            "Body/FilterButton/FilterCountryText:Text", "-Body/IconPrototype:OfficerIcon" },
    };

    /// <summary>
    /// Placeholder asks by script name. The entry's array is returned itself, not a copy, so
    /// writing into it changes every later answer. A script with no entry gives null. Entries use
    /// Build's format relative to the prefab: "-" means hidden and "-." means the prefab itself
    /// hidden. An entry beginning with "." followed by words, as in TechTreePanel, MinimapPanel and
    /// MinimapShipTag, carries values after the dot.
    /// </summary>
    public static string[] Parts(string script) { return s_Parts.TryGetValue(script, out string[] parts) ? parts : null; }

    // The Menu scene's battle panels: mode select, the start panel (missions and fleet battles, the ship, the sweep window) and the
    // matchmaking countdown.
    static IEnumerable<string> BattlePanels()
    {
        // Prefixes for the mode select, the start panel, its sweep window and the countdown. W +
        // "m_WipeTitle:Text" gives "UI/BattleStartPanel/m_WipeObj/m_WipeTitle:Text". Each prefix
        // ends with "/", so entries append names to it directly.
        const string M = "UI/BattleModeSelectPanel/", B = "UI/BattleStartPanel/", W = B + "m_WipeObj/", C = "UI/CountDownTimePanel/";
        // These entries go into the Menu list after its own entries, StorePanels and s_Social, so
        // their root "UI" already exists. Each panel's entry comes before its children, as Build
        // requires. The panels themselves start hidden.
        var o = new List<string> { "-UI/BattleModeSelectPanel", M + "m_MissionBtn:Text+InitConstantText m_Index=669", M + "m_PvpBtn:Text+InitConstantText m_Index=670",
            M + "m_ReturnBtn:Text+InitConstantText m_Index=30005", M + "m_GoldValue:Text", M + "m_SilverValue:Text",
            "-UI/BattleStartPanel", B + "m_TitleText:Text", B + "m_ReturnBtn:Text+InitConstantText m_Index=30005", B + "m_OilAmountText:Text", B + "m_SilverAmountText:Text",
            "-" + B + "m_BattleMaskObj", B + "m_MissionPart", B + "m_MissionPart/m_PuTongBtn", B + "m_MissionPart/m_PuTongBtn/Text:Text+InitConstantText m_Index=31003",
            B + "m_MissionPart/m_PuTongBtn/m_PuTongSelectObj", B + "m_MissionPart/m_EMengBtn", B + "m_MissionPart/m_EMengBtn/Text:Text+InitConstantText m_Index=31004",
            B + "m_MissionPart/m_EMengBtn/m_EMengSelectObj", B + "m_MissionPart/m_MissionSelectTrans", B + "m_PvpPart", B + "m_PvpPart/m_PvpSelectTrans", B + "m_MissionGetParent", B + "m_ShipStateListTrans" };
        // Three mission buttons, each a parent with five children. With i = 1 the parent is
        // "UI/BattleStartPanel/m_MissionPart/m_MissionBtnsTransList1". A script with an empty view
        // list named m_MissionBtnsTransList gets these three from Link, so the number of buttons
        // is that list's length.
        for (int i = 0; i < 3; i++)
        {
            string t = B + "m_MissionPart/m_MissionBtnsTransList" + i;
            o.AddRange(new[] { t, t + "/Icon", t + "/Name:Text", t + "/Lock", t + "/Num:Image", t + "/ClickBK" });
        }
        // The two fleet-battle buttons, numbered the same way as the missions, with only a name
        // and a click area each.
        for (int i = 0; i < 2; i++) o.AddRange(new[] { B + "m_PvpPart/m_PvpBtnsTransList" + i, B + "m_PvpPart/m_PvpBtnsTransList" + i + "/Name:Text", B + "m_PvpPart/m_PvpBtnsTransList" + i + "/ClickBK" });
        // Three goal texts, each under its own Con parent, and three reward items. Link searches
        // the whole scene for numbered names, so m_FinishConTextList0 to m_FinishConTextList2 fill
        // one list even though they share no parent.
        for (int i = 0; i < 3; i++) o.AddRange(new[] { B + "Con" + i, B + "Con" + i + "/m_FinishConTextList" + i + ":Text", B + "m_MissionGetParent/Item" + i, B + "m_MissionGetParent/Item" + i + "/Icon:RawImage" });
        for (int i = 0; i < 3; i++)     // a team's members (MaxTeamMember)
        {
            // Each member slot holds both the member's info and the invite button. The slot's own
            // entry gets a leading "-", so it starts hidden, while its children are written
            // without the mark and sit inside it.
            string t = B + "m_ShipStateListTrans/m_ShipStateItemList" + i;
            o.AddRange(new[] { "-" + t, t + "/MemberInfo", t + "/MemberInfo/PlayerName:Text", t + "/MemberInfo/Leader", t + "/MemberInfo/Leader/LeaderIcon",
                t + "/MemberInfo/Leader/DeleteBtn", t + "/MemberInfo/StateLine", t + "/MemberInfo/State:Text", t + "/MemberInfo/Icon:RawImage", t + "/InviteMember",
                t + "/InviteMember/AddBK" });
        }
        // The rest of the start panel, the sweep window and the countdown panel.
        // "m_WipeMinusBtn:Text m_Text=-" splits at the first "=" only, so the Text's m_Text
        // becomes "-". "sprite={}" starts with "{", so it is read as JSON into the type of the
        // member named sprite on that object.
        o.AddRange(new[] { B + "m_ShipStateListTrans/m_ShipStateItem", B + "m_ShipStateListTrans/m_ShipStateItem/Icon:RawImage",
            B + "m_ShipStateListTrans/m_ShipStateItem/PlayerName:Text", B + "m_ShipStateListTrans/m_CurPlayerFlagBK", B + "m_ShipSelectListTrans",
            B + "m_ShipSelectListTrans/m_ShipItemParent", B + "m_ShipSelectListTrans/m_ShipSelectTrans", "-" + B + "m_ShipItemPrefab", B + "m_ShipItemPrefab/ClassName:Text",
            B + "m_ShipItemPrefab/Icon:RawImage", B + "m_ShipItemPrefab/ClickBK", B + "m_TongGuanText:Text", B + "m_MaxNumText:Text", B + "m_BattleDesc:Text",
            B + "m_PvpGetParent", B + "m_PvpGetParent/Item0", B + "m_PvpGetParent/Item1", B + "SilverCost", B + "SilverCost/m_SilverCostText:Text",
            B + "OilCost", B + "OilCost/m_OilCostText:Text", B + "m_StartBattleBtn:Text+InitConstantText m_Index=31001", "-" + B + "m_GatherBtn", "-" + B + "m_PrepareBtn",
            "-" + B + "m_CancelBtn", "-" + B + "m_TopMaskObj", "-" + B + "m_InviteMemberUI", B + "m_FastOilBtn", B + "m_FastSilverBtn",
            B + "m_WipeBtn1:Text+InitConstantText m_Index=31002", "-" + B + "m_WipeObj", W + "m_WipeTitle:Text", W + "m_WipeCloseBtn:Text+InitConstantText m_Index=30005",
            W + "m_WipeMinusBtn:Text m_Text=-", W + "m_WipeTimesText:Text", W + "m_WipePlusBtn:Text m_Text=+", W + "m_WipeNowHaveJuan:Text", W + "m_WipeNowHaveOil:Text",
            W + "m_WipeCostJuan:Text", W + "m_WipeCostOil:Text", W + "m_WipeWaitTime:Text", W + "m_WipeBtn2:Text+InitConstantText m_Index=31002", "-" + W + "m_WipeOtherObj",
            W + "m_WipeGetListGrid", "-" + B + "m_WipeOutGetItemPrefab", B + "m_WipeOutGetItemPrefab/Temp", B + "m_WipeOutGetItemPrefab/Temp/Order:Text",
            B + "m_WipeOutGetItemPrefab/Temp/GetStr:Text",
            "-UI/CountDownTimePanel", C + "m_BattleNameText:Text", C + "m_PredictTimeText:Text", C + "m_HasWaitTimeText:Text", C + "m_CancelBtnImage:Image",
            C + "m_CancelBtnImage/m_CancelText:Text", "-" + C + "m_BtnGrayImage:Image sprite={}", "-" + C + "m_BtnNormalImage:Image sprite={}" });
        // Concatenated last onto the Menu list.
        return o;
    }

    // The battle scene: its manager, and the HUD's parts that the battle's own jobs touch (HP and armor, fire and ammunition,
    // weapon icon, kill feed, time, result banner, settings with the exit, the helm in the scheme the settings chose, telescope, statistics).
    static IEnumerable<string> BattleMap()
    {
        // HUD prefixes. G is the gun aim icon's path with no trailing slash, so its own entry is
        // "-" + G + ":GunAimObject" and its children add "/GunAim" and so on.
        const string A = "UI/ArmorSystem/", C = "UI/CtrlUI/", G = C + "AimerSystem/gunAimIcon", K = "UI/KillMessage/", S = "UI/BattleSettingPanel/";
        // The control schemes by NFLShipOperateType: 0 the speed buttons, 1 the joystick, 2 the rudder wheel.
        const string Schemes = " m_OperateTypeObjs=[\"UI/ShipSpeedControl2\",\"UI/JoyStick\",\"UI/JoystickControl\"]";
        // Schemes starts with a space, so when appended to "UI:UIManager+InitShipOperateType" it
        // becomes a second word, the value m_OperateTypeObjs. That value names three objects that
        // appear later in this list. Build applies values only after every entry is made, so
        // forward references like this resolve. "BattleCamera/ruler" likewise points m_BattleCam
        // at the BattleCamera root, and LockedTarget=null and similar values keep Fill away from
        // those fields.
        var o = new List<string> { "BattleCamera LockedTarget=null _focusShip=null _focusSqaud=null", "BattleCamera/camTrans", "BattleCamera/camTrans/camMain:Camera tag=MainCamera", "BattleCamera/ruler:RulerControl m_BattleCam=\"BattleCamera\"", "UI:UIManager+InitShipOperateType" + Schemes, "Wars_SceneManage syncShips=[] syncPlanes=[] teamA=[] teamB=[]",
            "-UI/CutShipPanel", "UI/CutShipPanel/CurrentShipname:Text", "UI/CutShipPanel/CutShipLeftBtn:Image", "UI/CutShipPanel/CutShipRightBtn:Image", "UI/TargetingSystem LockedTarget=null TargetShipHullIcon=[{},{},{},{},{},{},{},{},{},{},{},{},{},{}]", "UI/TargetingSystem/MarkerParent", "UI/RangeText:Text", "-UI/TargetingSystem/markerObject:TargetMarker targetShip=null _targetSystem=null", "UI/TargetingSystem/markerObject/Distance:Text",
            "UI/TargetingSystem/markerObject/PlayerName:Text", "-UI/TargetingSystem/planeMarkerObject:PlaneTargetMarker m_planeSquad=null", "Wars_SceneManage/TestWave0",
            "Wars_SceneManage/TestWave1", "UI/ArmorSystem", A + "Player_HPUI:Image", A + "HPtext:Text", A + "Fire_breaking_out:Image", A + "Left_time_fire:Text",
            A + "Flooding_Water:Image", A + "Left_time_Water:Text",
            "UI/CtrlUI:WeaponControl HEAP=[{},{}]", C + "FireButton:Text m_Text=Fire", C + "ShootModeBtn:Image+Button", C + "AutoAim", C + "BulletTypeBtn:Image",
            C + "BulletType:Text", C + "BulletCount:Text", C + "reloader:Image", C + "AimerSystem:GunAimer gunAimers=[] TorpAimers=[]", "-" + G + ":GunAimObject",
            G + "/GunAim:Image", G + "/GunAimReload:Image", G + "/GunReloadMask:Image",
            "UI/WeaponIcon:BattleWeaponIcon m_WeaponIconSprites=[{},{},{},{},{}] m_WeaponIconOnSprites=[{},{},{},{},{}] m_AttackWeaponIconList=[{},{},{},{},{}]",
            "UI/WeaponIcon/m_WeaponButton:Image+Button", "UI/WeaponIcon/m_WeaponBtnsParent", "-UI/WeaponIcon/m_WeaponBtnPrefab:Image", "UI/WeaponIcon/m_CurWeapon:Image",
            "UI/KillMessage", K + "GridRoot", "-" + K + "HitMessage:KillMessageSlot _digitSpriteList=[{},{},{},{},{},{},{},{},{},{}]",
            K + "HitMessage/Message:Text+InitConstantText m_Index=2163",
            "UI/BattleRemainTime", "UI/BattleRemainTime/m_TimeText:Text", "UI/BattleResultTips", "-UI/BattleResultTips/m_SuccessObj:Text+InitConstantText m_Index=31005",
            "-UI/BattleResultTips/m_FailObj:Text+InitConstantText m_Index=31006",
            "UI/ExitBattle:Text+InitConstantText+ExitBattle m_Index=30011 m_SceneManage=\"Wars_SceneManage\"", "-UI/BattleSettingPanel m_SceneManage=\"Wars_SceneManage\"" + Schemes,
            S + "m_ExitBattleBtn:Text+InitConstantText m_Index=31007", S + "m_CloseBtn:Text+InitConstantText m_Index=30005", S + "m_Slider:Slider m_MinValue=0.01 m_MaxValue=20 m_Value=5" };
        // Three of each: armor images, hidden kill feed slots with their texts, and the settings'
        // control scheme labels, whose index is picked by i. With i = 2 the label entry is
        // "UI/BattleSettingPanel/m_Operations2:Text+InitConstantText m_Index=30157".
        for (int i = 0; i < 3; i++)
            o.AddRange(new[] { A + "Deck" + i + ":Image", A + "BeltLeft" + i + ":Image", A + "BeltRight" + i + ":Image", "-" + K + "MessageList" + i + ":KillMessageSlot",
                K + "MessageList" + i + "/Message:Text", S + "m_Operations" + i + ":Text+InitConstantText m_Index=" + new[] { 30204, 30205, 30157 }[i] });
        // Quality options with no script named. Build tries a type named after each object and
        // adds a component only if one exists. The objects are there for Link's numbered list
        // m_Qualitys.
        for (int i = 0; i < 4; i++) o.Add(S + "m_Qualitys" + i);
        const string P = "UI/CapturePointStatePanel/", Q = P + "OnePointParent/Point0", I = " IconList=[{},{},{},{},{},{}]";
        // The score texts start at "0" through m_Text. MapBtn has no "/", so it is a root and
        // wakes in list order with the other roots. Its three ShipOperateType values name helm
        // objects that are added further down.
        o.AddRange(new[] { "UI/CapturePointStatePanel", P + "Score", P + "Score/FriendScoreText:Text m_Text=0", P + "Score/EnemyScoreText:Text m_Text=0", P + "Score/FriendScoreProgress:Slider", P + "Score/EnemyScoreProgress:Slider", P + "AddPoints", P + "OnePointParent", Q + ":CapturePointStateCtrl" + I, Q + "/Status0", Q + "/Status0/Fill:Image",
            Q + "/Status1", Q + "/Status1/Fill:Image", Q + "/SpecStatus", Q + "/SpecStatus/Fill:Image", "-" + P + "PointMarkerPrefab:ScenePointStateCtrl" + I, P + "TeamsParent",
            "MapBtn:MapOpenBtnCtrl ShipOperateType0=\"UI/ShipSpeedControl2\" ShipOperateType1=\"UI/JoyStick\" ShipOperateType2=\"UI/JoystickControl\"" });
        // Three image slots per side, each with a FrontBg child, for example
        // "UI/CapturePointStatePanel/TeamsParent/m_OtherTeamImages2:Image".
        foreach (string team in new[] { "m_OwnTeamImages", "m_OtherTeamImages" })
            for (int i = 0; i < 3; i++) o.AddRange(new[] { P + "TeamsParent/" + team + i + ":Image", P + "TeamsParent/" + team + i + "/FrontBg" });
        // NumberList gets ten JSON "{}" elements, read into the field's element type. The revive
        // panel and the message prototype start hidden.
        o.AddRange(new[] { "-UI/ReviveTimePanel:ReviveTimePanel NumberList=[" + string.Join(",", Enumerable.Repeat("{}", 10)) + "]", "UI/ReviveTimePanel/ReviveTimeText:Text",
            "UI/KillOfficerMessage:KillOfficerMessage", "-UI/KillOfficerMessage/MessagePrototype:KillOfficerMessageSlot", "UI/KillOfficerMessage/MessagePrototype/Message:Text" });
        // The helm: the speed slider and turn indicator, and each scheme's control, hidden until InitShipOperateType shows the chosen one (the joystick's
        // knob goes where the finger lands on its ring).
        const string J = "UI/JoyStick/JoyBase/", T = "UI/BattleStatisticsPanel/", R = T + "m_ItemPrefab/", W = "UI/BattleAircraftPanel/";
        // JoyControl's m_DragUIRectTrans names its own object, and m_OutCircleUI names JoyBase.
        // The Left and Right anchoredPosition values go to whichever of their components has a
        // writable member of that name. JoystickControl carries the ShipOperateType2 script and
        // starts hidden like the other two schemes.
        o.AddRange(new[] { "UI/SpeedControl", "UI/TurningIndicator _battleScene=\"Wars_SceneManage\"", "-UI/ShipSpeedControl2", "-UI/JoyStick", "UI/JoyStick/JoyBase",
            J + "JoyControl:DragUI m_DragUIRectTrans=\"" + J + "JoyControl\" m_OutCircleUI=\"UI/JoyStick/JoyBase\"", J + "Left anchoredPosition={\"x\":-100,\"y\":0}",
            J + "Right anchoredPosition={\"x\":100,\"y\":0}", "-UI/JoystickControl:ShipOperateType2" });
        // Ten speed buttons with plain names. Link gathers them into a view list named
        // m_SpeedBtns.
        for (int i = 0; i < 10; i++) o.Add("UI/ShipSpeedControl2/m_SpeedBtns" + i);
        // The telescope and its sight (the compass in it shown with the speed buttons only); the statistics: a row of each fleet's ships, the battle's aims.
        o.AddRange(new[] { "UI/Telescope:TelescopeControl+Image+Button m_BattleCam=\"BattleCamera\"", "UI/Telescope/Text:Text+InitConstantText m_Index=30155",
            "-UI/ZoomGroup0:CanvasGroup", "UI/ZoomGroup0/DirectorParent", "UI/ZoomGroup0/DirectorParent/Director", "UI/ZoomGroup0/DirectorParent/ShipDirector",
            "UI/BattleStatisticsBtn:BattleStatisticsBtn+Text m_Text=Statistics", "-UI/BattleStatisticsPanel", T + "m_GridTrans", T + "m_OtherClickBK",
            "-" + T + "m_ItemPrefab:BattleStatisticsItem" });
        // One row prototype per side. For "Left" this is a hidden
        // "UI/BattleStatisticsPanel/m_ItemPrefab/m_LeftObj" with its name, icon, ship and kill
        // parts, plus a hidden m_LeftBlackBK.
        foreach (string side in new[] { "Left", "Right" })
            o.AddRange(new[] { "-" + R + "m_" + side + "Obj", R + "m_" + side + "Obj/m_" + side + "PlayerName:Text", R + "m_" + side + "Obj/m_" + side + "ShipIcon:Image",
                R + "m_" + side + "Obj/m_" + side + "ShipName:Text", R + "m_" + side + "Obj/m_" + side + "Kill:Text", "-" + R + "m_" + side + "BlackBK" });
        // Twelve images gathered by Link into the row's m_ShipTypesImageList.
        for (int i = 0; i < 12; i++) o.Add(R + "m_ShipTypesImageList" + i + ":Image");
        // Three hidden goal rows, each with its numbered text for m_ConditionTextList.
        for (int i = 0; i < 3; i++) o.AddRange(new[] { "-" + T + "Condition" + i, T + "Condition" + i + "/m_ConditionTextList" + i + ":Text" });
        // The carrier's panel: its officers hidden until they are shown a squadron; the target lines and attack marks TorpedoLineMgr finds.
        o.AddRange(new[] { "-UI/BattleAircraftPanel", W + "m_BattleAircraft:BattleAircraft m_AircraftPanel=\"UI/BattleAircraftPanel\"", W + "TagParent",
            W + "TagParent/TargetLineParent", W + "TagParent/AttackMarkMap", W + "AttackMark" });
        // Eight each of officer items, target lines and both kinds of attack marks, all hidden.
        // Their parents were added in the entries just before.
        for (int i = 0; i < 8; i++)
            o.AddRange(new[] { "-" + W + "m_OfficerItems" + i + ":BattlePilotOfficerItem", "-" + W + "TagParent/TargetLineParent/TargetLine" + i + ":AircraftTargetLine",
                "-" + W + "TagParent/AttackMarkMap/AttackMarkMap" + i + ":AircraftAttackMarkMap", "-" + W + "AttackMark/AttackMark" + i + ":AircraftAttackMark" });
        // The battle's chat: its rows over the battle (SMSPanel2), the chat bar that the battle chat switch shows or hides (SMSPanel), and the
        // chat window (SendMsgPanel2) that the HUD's chat button opens (its click set in the inspector): the battle, team and fleet tabs, the tab's
        // messages and the quick phrases in their scroll views (the phrases shown in the messages' place), the typed message; the background
        // around the window closes it.
        const string H = "UI/SendMsgPanel2/";
        // The chat button's onClick value is not JSON. Inspector finds a UnityEvent member and
        // hands "UI/SendMsgPanel2.SetVisible(true)" to Call, which adds one listener calling
        // SetVisible with true on the first script of that object that has the method. TopBtns is
        // given its three paths here, so Link leaves that field alone.
        o.AddRange(new[] { "UI/SMSPanelForBattle2:SMSPanel2", "UI/SMSPanelForBattle2/SMSInfoPraentTrans:VerticalLayoutGroup", "UI/SMSPanelForBattle:SMSPanel",
            "-UI/SMSPanelForBattle/Prompt", "UI/ChatBtn:Button+Text+InitConstantText m_Index=30217 onClick=UI/SendMsgPanel2.SetVisible(true)",
            "-UI/SendMsgPanel2 TopBtns=[" + string.Join(",", Enumerable.Range(0, 3).Select(i => "\"" + H + "TopBtns" + i + "\"")) + "]", "-" + H + "BgObj:Image",
            H + "ChannelNameText:Text", H + "MsgInfos:ScrollRect", H + "MsgInfos/Viewport", H + "MsgInfos/Viewport/MsgInfoParentTrans:VerticalLayoutGroup",
            H + "MsgInfos/MsgInfoScrollbar:Scrollbar", "-" + H + "QuickInfos:ScrollRect", H + "QuickInfos/Viewport",
            H + "QuickInfos/Viewport/QuickInfoParentTrans:VerticalLayoutGroup", H + "QuickInfos/QuickInfoScrollbar:Scrollbar", H + "InputFieldObj:InputField",
            H + "QuickBtn:Text m_Text=Phrases", H + "SendBtn:Text m_Text=Send" });
        // Each tab is an Image with a hidden Choiced mark, its text and a hidden Prompt. These are
        // the objects TopBtns names.
        for (int i = 0; i < 3; i++) o.AddRange(new[] { H + "TopBtns" + i + ":Image", "-" + H + "TopBtns" + i + "/Choiced", H + "TopBtns" + i + "/Text:Text", "-" + H + "TopBtns" + i + "/Prompt" });
        // Added last, so it is the last root woken in the battle scene.
        o.Add("DelayHideChangeScenePanel");
        return o;
    }

    // The Menu scene's store (tabs, goods, gift, draws), quick fuel, got-items popup, inventory and item panels; each part
    // named like another panel's (Icon, TitleText, CloseBtn...) stands below its own script.
    static IEnumerable<string> StorePanels()
    {
        const string S = "UI/GameStorePanel", D = S + "/m_DrawCardUI", P = D + "/PoolPanel", I = "UI/InventoryPanel/UIBody";
        // The first three paths repeat entries of the Menu list. Build makes a second object for
        // each, and that object takes over the path. The store tabs, draw buttons, Live2D slots,
        // inventory slots and officer icons are added by the loops below, after their parents
        // here.
        var o = new List<string> { "UI/MainMenuPanel/ShopBtn:Button", "UI/MainMenuPanel/InventoryBtn:Button", "UI/MainMenuPanel/EnergyBtn:Button", "-" + S,
            S + "/Btn_Return:Button", S + "/m_PropsScrollRect:ScrollRect", S + "/m_PropsScrollRect/m_PropsTrans", "-" + S + "/m_TempParent",
            "-" + S + "/m_StorePropPrefab:StoreProp", S + "/m_StorePropPrefab/m_BuyBtnTrans:Button", S + "/m_StorePropPrefab/m_GiveBtn:Button",
            S + "/m_StorePropPrefab/m_NameText", S + "/m_StorePropPrefab/InitPrice", S + "/m_StorePropPrefab/InitPrice/m_InitPriceText", "-" + S + "/m_SendGoodsPanel:SendGoodsPanel",
            S + "/m_SendGoodsPanel/m_SentBtn:Button", S + "/m_SendGoodsPanel/m_CancelBtn:Button", S + "/m_SendGoodsPanel/m_MinusBtn:Button",
            S + "/m_SendGoodsPanel/m_AddBtn:Button", "-" + D + ":DrawCardPanel", D + "/NormalPoolBtn:Button", D + "/PremiumPoolBtn:Button",
            "-" + D + "/SkipAllBtn:Button", D + "/SkipAllBtn/SkipText", "-" + D + "/AnimationBG", "-" + D + "/NormalAnimation:DrawCardAnimatorController",
            "-" + D + "/ItemAnimation:DrawCardAnimatorController", D + "/ItemAnimation/ItemAnimeIcon:AttachmentIcon",
            "-" + D + "/RareAnimation:DrawCardAnimatorController", D + "/RareAnimation/SkipRareCardDisplay:Button", D + "/RareAnimation/ResultLive2DParent",
            "-" + P + ":OfficerPoolPanel", P + "/GridPanel", "-" + P + "/GridPanel/ItemIconProtoType:AttachmentIcon", P + "/TitleText", P + "/CloseBtn:Button",
            P + "/ConfirmBtn:Button", P + "/ConfirmBtn/ConfirmText", P + "/BottomUI", P + "/BottomUI/AgainBtn:Button", P + "/BottomUI/AgainBtn/AgainText",
            P + "/BottomUI/CostText", "-UI/ConfirmBuyPanel", "UI/ConfirmBuyPanel/m_MinusBtn:Button", "UI/ConfirmBuyPanel/m_AddBtn:Button",
            "UI/ConfirmBuyPanel/m_ConfirmBtn:Button", "UI/ConfirmBuyPanel/m_CancelBtn:Button", "-UI/FastBuyEnergyPanel",
            "UI/FastBuyEnergyPanel/m_ConfirmBtn:Button", "UI/FastBuyEnergyPanel/m_CancelBtn:Button", "UI/GetItemTipsPanel", "-UI/GetItemTipsPanel/UIBody",
            "UI/GetItemTipsPanel/UIBody/TitleText", "UI/GetItemTipsPanel/UIBody/ContinueText", "UI/GetItemTipsPanel/UIBody/CloseBtn:Button",
            "UI/GetItemTipsPanel/UIBody/Grid", "-UI/GetItemTipsPanel/UIBody/Grid/ItemIconProtoType:AttachmentIcon", "UI/InventoryPanel", "-" + I,
            I + "/PreviousPage", I + "/PreviousPage/PreviousButton:Button", I + "/NextPage", I + "/NextPage/NextButton:Button", I + "/PageNum",
            I + "/RefreshBtn:Button", I + "/BuySlotBtn:Button", I + "/SelectEffect", "-" + I + "/DescriptionUI:ItemDescription", I + "/DescriptionUI/TitleText",
            I + "/DescriptionUI/Icon:RawImage", I + "/DescriptionUI/UseButton:Button", I + "/DescriptionUI/UseButton/UseText",
            I + "/DescriptionUI/DropButton:Button", I + "/DescriptionUI/DropButton/DropText", "-UI/ItemOperatePanel", "UI/ItemOperatePanel/TitleText",
            "UI/ItemOperatePanel/Icon:RawImage", "UI/ItemOperatePanel/MinusBtn:Button", "UI/ItemOperatePanel/AddBtn:Button",
            "UI/ItemOperatePanel/ConfirmBtn:Button", "UI/ItemOperatePanel/CancelBtn:Button", "UI/ItemOperatePanel/NameInputField:InputField" };
        // Eight store tabs. Each tab text's index counts up from 30101, so tab 3 gets
        // m_Index=30104.
        for (int i = 0; i < 8; i++)
            o.AddRange(new[] { S + "/Bottom_Buttons" + i, S + "/Bottom_Buttons" + i + "/Tab:Image+Text+InitConstantText m_Index=" + (30101 + i) });
        // Four draw buttons. Each is a Button named with "Btn" and has a child named the bare
        // word, for example "UI/GameStorePanel/m_DrawCardUI/PremiumDraw10Btn/PremiumDraw10".
        foreach (string b in new[] { "NormalDraw1", "NormalDraw10", "PremiumDraw1", "PremiumDraw10" })
            o.AddRange(new[] { D + "/" + b + "Btn:Button", D + "/" + b + "Btn/" + b });
        // Five Live2D slots, each with a camera, an icon image and a parent, numbered for Link's
        // lists.
        for (int i = 0; i < 5; i++)
            o.AddRange(new[] { D + "/Live2DCamera" + i + ":Camera", D + "/OfficerIconList" + i + ":RawImage", D + "/Live2DParentList" + i });
        // Twelve inventory slots, each an IconBody with an Icon image, numbered for a list named
        // InventoryList.
        for (int i = 0; i < 12; i++) o.AddRange(new[] { I + "/InventoryList" + i + ":IconBody", I + "/InventoryList" + i + "/Icon:RawImage" });
        // OfficerIcon: its star prototypes and its labels under the marks that show them; hidden inside an item icon until it shows an officer.
        foreach (string icon in new[] { D + "/RareAnimation/RareAnimeIcon", D + "/NormalAnimation/NormalAnimeIcon", "-" + P + "/GridPanel/OfficerIconProtoType",
            "-" + D + "/ItemAnimation/ItemAnimeIcon/OfficerComponent", "-" + P + "/GridPanel/ItemIconProtoType/OfficerComponent",
            "-UI/GetItemTipsPanel/UIBody/Grid/ItemIconProtoType/OfficerComponent" })
        {
            // x is the icon's path without the hide mark, used for its children's paths. The
            // icon's own entry keeps the mark, so an icon written with "-" starts hidden while its
            // children sit inside it. For
            // "-UI/GetItemTipsPanel/UIBody/Grid/ItemIconProtoType/OfficerComponent" the
            // OfficerIcon entry is hidden, and its children go under that path without the "-".
            string x = icon.TrimStart('-');
            // Thirteen entries per icon. Each icon's parent, an AttachmentIcon prototype or an
            // animation object, is made by the list above, which is why this loop runs last.
            o.AddRange(new[] { icon + ":OfficerIcon", x + "/Icon:RawImage", x + "/GoldStarPrototype:Image", x + "/GrayStarPrototype:Image", "-" + x + "/SelectedIcon",
                x + "/SelectedIcon/SelectedText", "-" + x + "/InUseIcon", x + "/InUseIcon/InUseText", "-" + x + "/IsNewIcon:Image", x + "/IsNewIcon/NewText",
                x + "/HideIconObj", x + "/HideIconObj/ClickToSelectText", x + "/HideIconObj/LockedText" });
        }
        return o;
    }

    /// <summary>Where the stand-in servers listen; the first scene's settings point at them.</summary>
    public static string WebUrl = "http://127.0.0.1";

    /// <summary>GameSetting.IsNeedTutorial: a new player goes to the tutorial (on when the run asks for it), else to the menu.</summary>
    public static bool NeedTutorial;

    /// <summary>
    /// Builds a scene in passes over its entry list. First it creates every object inactive, with
    /// its scripts and its parent. Then it applies the recorded inspector values, links view fields
    /// by name, lets Placeholder.Fill complete what remains and writes GameSetting. Only after all
    /// that does it switch objects on. Values and links come after every object exists, so an entry
    /// may name any other; only parents must come earlier. For example,
    /// "-UI/Dialog:TutorialDialog+Animation" makes a hidden object "Dialog" under "UI" carrying two
    /// scripts.
    /// </summary>
    public static void Build(string scene)
    {
        string[] objects;
        // A scene with no list logs a warning and builds nothing.
        if (!s_Objects.TryGetValue(scene, out objects)) { Debug.LogWarning("The host has no objects for scene " + scene); return; }
        // Path to object. The parent lookup, Link's candidates and the final passes all read this
        // map.
        var made = new Dictionary<string, GameObject>();
        var hidden = new HashSet<GameObject>();
        // Values are held until every object exists, so a value may name an object listed later.
        var values = new List<KeyValuePair<GameObject, string[]>>();
        foreach (string entry in objects)
        {
            // Every leading "-" is dropped before parsing. Words split on single spaces, so a
            // value can't contain a space. "UI/SettingPanel/m_Slider:Slider m_MinValue=0.01
            // m_MaxValue=20 m_Value=5" gives the head "UI/SettingPanel/m_Slider:Slider" and three
            // values.
            string[] words = entry.TrimStart('-').Split(' ');
            string[] parts = words[0].Split(':');
            // The name is the last part of the path. For a root such as "UI", LastIndexOf gives
            // -1, so the whole path becomes the name.
            string path = parts[0], name = path.Substring(path.LastIndexOf('/') + 1);
            GameObject go = Placeholder.Make(name, null, false);
            // Objects stay inactive while scripts and values are added; only the last two passes
            // switch them on.
            go.SetActive(false);
            // With no ":", the object's own name is tried as its script, so "GameSetting" gets
            // GameSetting if that type exists. "+" separates several scripts, which are added in
            // order.
            foreach (string script in parts.Length > 1 ? parts[1].Split('+') : new[] { name })
            {
                // Type.GetType returns null for a name it can't load, and the first hit wins: the
                // game's own assembly first, then the Stubs assembly under UnityEngine,
                // UnityEngine.UI and UnityEngine.EventSystems. "Text" thus resolves to
                // UnityEngine.UI.Text unless an earlier candidate exists.
                Type type = new[] { script + ", Assembly-CSharp", "UnityEngine." + script + ", Stubs", "UnityEngine.UI." + script + ", Stubs",
                    "UnityEngine.EventSystems." + script + ", Stubs" }.Select(n => Type.GetType(n)).FirstOrDefault(t => t != null);
                // A name with no type is skipped silently, and the object goes without that
                // script.
                if (type != null) go.AddComponent(type);
            }
            // The parent is found by its path, so it must have an earlier entry. Otherwise the
            // indexer throws KeyNotFoundException, and Build stops with the objects made so far
            // left inactive. Local values are kept when reparenting.
            if (path.Contains("/")) go.transform.SetParent(made[path.Substring(0, path.LastIndexOf('/'))].transform, false);
            // Each word splits at its first "=" only. "onClick=UI/SendMsgPanel2.SetVisible(true)"
            // gives the name onClick and the rest as the value; a word with no "=" gives a
            // one-element array.
            foreach (string value in words.Skip(1)) values.Add(new KeyValuePair<GameObject, string[]>(go, value.Split(new[] { '=' }, 2)));
            // The original entry is checked here, because words[0] has already lost its "-".
            if (entry.StartsWith("-")) hidden.Add(go);
            // A repeated path makes a second object with the same name under the same parent, and
            // the map then points at that one. Children listed later attach to it. The first
            // object, gone from the map, is still in the hierarchy and still gets its own values,
            // but is never linked, filled or switched on.
            made[path] = go;
        }
        // Per component, the names of fields that got an inspector value, null included, for Fill
        // to leave alone.
        var set = new Dictionary<Component, HashSet<string>>();
        // Values are applied in list order. A later value for the same member overwrites an
        // earlier one.
        foreach (var value in values) Inspector(value.Key, value.Value, made, set);
        // Linking runs after the values, so a view field or list that was given a value is
        // skipped. A field given null is still linked if an object bears its name, because Link
        // doesn't read set.
        foreach (GameObject go in made.Values)
            foreach (Component c in go.GetComponents<Component>()) if (!(c is Transform)) Link(c, made.Values);
        foreach (GameObject go in made.Values)
        {
            // Fill runs once per component, with that component's set names or null when none were
            // given. A GameSetting is then written by Settings, which overrides any inspector
            // values for the same fields.
            foreach (Component c in go.GetComponents<Component>()) if (!(c is Transform)) Placeholder.Fill(c, set.TryGetValue(c, out var keep) ? keep : null);
            GameSetting setting = go.GetComponent<GameSetting>();
            if (setting != null) Settings(setting);
        }
        // Only the Tutorial scene gets its ships' data and guns here, after linking and filling
        // and before anything is switched on.
        if (scene == "Tutorial") TutorialShips(made);
        // As a loaded scene: each object in its state first, then the roots woken in order.
        foreach (GameObject go in made.Values) if (!hidden.Contains(go) && go.transform.parent != null) go.SetActive(true);
        foreach (GameObject go in made.Values) if (!hidden.Contains(go) && go.transform.parent == null) go.SetActive(true);
    }

    // An inspector value: the object's tag, or a field or property: plain (int, bool, string, enum), null (none set: left so), JSON (arrays, lists,
    // serializable classes, assets; a string where an object is due names a scene object by its path, "Parent/Name"), or an event's call as a
    // button's On Click list holds it ("Parent/Name.Method(argument)": a public method of a script of that scene object, a plain argument or none).
    static void Inspector(GameObject go, string[] value, Dictionary<string, GameObject> scene, Dictionary<Component, HashSet<string>> set)
    {
        // "tag=MainCamera" sets the object's tag and nothing else.
        if (value[0] == "tag") { go.tag = value[1]; return; }
        // Every script on the object with a member of that name gets the value. In
        // "UI/ExitBattle:Text+InitConstantText+ExitBattle m_Index=30011 …", m_Index lands on
        // whichever of the three scripts has it. A name no script has is ignored.
        foreach (Component c in go.GetComponents<Component>())
        {
            // Finds any instance field, public or not, on the script's type; private fields
            // declared in a base class are not returned by this lookup. Only when no field exists
            // is a public property tried.
            FieldInfo f = c.GetType().GetField(value[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            PropertyInfo p = f == null ? c.GetType().GetProperty(value[0]) : null;
            // A read-only property gives no type, so it is skipped like a missing member.
            Type type = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
            if (type == null) continue;
            // An event member isn't replaced: its current instance gets a listener through Call,
            // so the event object must already exist.
            if (typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(type)) { Call((UnityEngine.Events.UnityEvent)(f != null ? f.GetValue(c) : p.GetValue(c)), value[1], scene); continue; }
            // The value is read by its form. "null" sets null. A first character of "[", "{" or a
            // quote means JSON, with SceneObject turning path strings into scene objects. An enum
            // is parsed by member name, as in "MovingType=CenterStop". Anything else goes through
            // Convert.ChangeType, so "m_Value=5" becomes the field's number type. An empty value
            // has no first character and throws IndexOutOfRangeException.
            object v = value[1] == "null" ? null : "[{\"".Contains(value[1][0]) ? JsonConvert.DeserializeObject(value[1], type, new SceneObject(scene))
                : type.IsEnum ? Enum.Parse(type, value[1]) : Convert.ChangeType(value[1], type);
            if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            // Only fields are recorded in set. A property given a value is not recorded.
            if (f != null) (set.TryGetValue(c, out var names) ? names : set[c] = new HashSet<string>()).Add(f.Name);
        }
    }

    /// <summary>
    /// Adds a listener for a call written "Path.Method(argument)". For
    /// "UI/SendMsgPanel2.SetVisible(true)", open is at "(" and dot is the last "." before it. That
    /// gives the path "UI/SendMsgPanel2", the method "SetVisible" and the argument "true", taken
    /// between "(" and the final character. "Path.Method()" gives an empty argument and a call with
    /// none.
    /// </summary>
    static void Call(UnityEngine.Events.UnityEvent e, string call, Dictionary<string, GameObject> scene)
    {
        int open = call.IndexOf('('), dot = call.LastIndexOf('.', open);
        string method = call.Substring(dot + 1, open - dot - 1), argument = call.Substring(open + 1, call.Length - open - 2);
        // The path must be a made object, or the lookup throws KeyNotFoundException. The first
        // script with a public method of that name gets the listener. An overloaded name makes
        // GetMethod throw AmbiguousMatchException, and no match adds nothing.
        foreach (Component target in scene[call.Substring(0, dot)].GetComponents<Component>())
        {
            MethodInfo m = target.GetType().GetMethod(method);
            if (m == null) continue;
            // A non-empty argument is converted to the method's first parameter type, so "true"
            // becomes a bool. The array is built once and reused on every call.
            object[] args = argument.Length == 0 ? new object[0] : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType) };
            e.AddListener(() => m.Invoke(target, args));
            // Only one listener is added, even if several scripts have the method.
            return;
        }
    }

    /// <summary>
    /// The JsonConverter for Inspector's values. Any GameObject or Component inside the JSON is
    /// written as the path of a scene object and resolved through View, so a list of paths becomes
    /// a list of those objects or their components. All paths resolve in the values pass, after
    /// every object exists.
    /// </summary>
    class SceneObject : JsonConverter
    {
        readonly Dictionary<string, GameObject> m_Scene;
        public SceneObject(Dictionary<string, GameObject> scene) { m_Scene = scene; }
        public override bool CanConvert(Type type) { return IsView(type); }
        /// <summary>
        /// A JSON null gives null. Any other token's value is cast to string and must be a key of
        /// the scene map, or it throws InvalidCastException or KeyNotFoundException.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer) { return reader.Value == null ? null : View(type, m_Scene[(string)reader.Value]); }
        /// <summary>
        /// Writing is not used; the converter only reads.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
    }

    // The scene's references: a view field takes the scene object named after it, with or without "m_" (the nearest below the script
    // first, else the only one of that name in the scene; for uGUI's own fields, only below); a list or array of views left empty takes the objects named after it with a number
    // ("OptionList0", "OptionList1", ...).
    static void Link(Component c, IEnumerable<GameObject> scene)
    {
        // Walks the component's type and its base types while they belong to Assembly-CSharp or
        // the UnityEngine.UI namespace, stopping at the first that doesn't. DeclaredOnly makes
        // each level list only its own fields, so no field is seen twice. Scripts from the other
        // Stubs namespaces, such as a Camera, get no linking.
        for (Type t = c.GetType(); t != null && (t.Assembly.GetName().Name == "Assembly-CSharp" || t.Namespace == "UnityEngine.UI"); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public fields and fields marked SerializeField are linked.
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                // element is the item type of an array or a List<T>. Any other field, generic or
                // not, has none and is treated as a single value.
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType()
                    : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
                object current = f.GetValue(c);
                // A single view field is linked only while it is still null.
                if (element == null && current == null && IsView(f.FieldType))
                {
                    // The candidates are other objects named like the field, either exactly or
                    // with the field's "m_" dropped, so the field m_TitleText matches an object
                    // called TitleText or m_TitleText.
                    var named = scene.Where(g => g != c.gameObject && (g.name == f.Name || "m_" + g.name == f.Name)).ToList();
                    // IsChildOf is true at any depth, so below holds the candidates anywhere
                    // inside the script's object.
                    var below = named.Where(g => g.transform.IsChildOf(c.transform)).ToList();
                    // The first candidate inside wins. With none inside, a uGUI field stays null,
                    // and a game script's field takes the candidate elsewhere only if the scene
                    // has exactly one. MessageBox's m_TitleText finds
                    // "MessageBox/m_RootObj/m_ScaleTrans/m_TitleText" inside it. A field Icon with
                    // no Icon inside and several in the scene is left for Fill. View may add the
                    // field's component to the object found.
                    object one = View(f.FieldType, below.Count > 0 || t.Namespace == "UnityEngine.UI" || named.Count != 1 ? below.FirstOrDefault() : named[0]);
                    if (one != null) f.SetValue(c, one);
                }
                else if (element != null && IsView(element) && (current == null || ((System.Collections.ICollection)current).Count == 0))
                {
                    // Matches objects named with the field's name followed by one or more digits,
                    // anywhere in the scene and in map order. For the field OptionList that is
                    // OptionList0, OptionList1 and OptionList2 in NationCircular, but not
                    // OptionListA. No "m_" is dropped here. Two scripts with a list of the same
                    // name both get every match.
                    var views = scene.Where(g => g.name.Length > f.Name.Length && g.name.StartsWith(f.Name) && g.name.Substring(f.Name.Length).All(char.IsDigit))
                        .Select(g => View(element, g)).Where(v => v != null).ToList();
                    // With no match, the field keeps its null or empty value.
                    if (views.Count == 0) continue;
                    // A List of the element type is built first, then copied into a new array of
                    // the same length when the field is an array.
                    var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                    foreach (object v in views) list.Add(v);
                    if (f.FieldType.IsArray) { Array array = Array.CreateInstance(element, list.Count); list.CopyTo(array, 0); f.SetValue(c, array); }
                    else f.SetValue(c, list);
                }
            }
    }

    /// <summary>
    /// A GameObject or any Component type counts as a view. Other types are treated as plain data
    /// by both JSON reading and Link.
    /// </summary>
    static bool IsView(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

    /// <summary>
    /// null stays null, and a GameObject is returned as is. For a component type the object's
    /// existing component is used, or one is added; an abstract type can't be added and gives null.
    /// </summary>
    static object View(Type type, GameObject target)
    {
        if (target == null || type == typeof(GameObject)) return target;
        return target.GetComponent(type) ?? (type.IsAbstract ? null : target.AddComponent(type));
    }

    // The first scene's GameSetting, as its inspector holds it (texts in the order of the Language enum: EN, CH, JP).
    static void Settings(GameSetting s)
    {
        // Login points at WebUrl as it stands when the scene holding GameSetting is built. A later
        // change to WebUrl doesn't reach this object.
        s.LoginWebUrl = WebUrl;
        // The two bundle addresses and the one in use all get WebUrl with "/cdn/" appended, so
        // they always agree.
        s.BundleResourceWebUrl = s.BundleResourceWebUrl2 = s.NowUsingCdnUrl = WebUrl + "/cdn/";
        // The game's own login is used and the SDK is off, set here rather than through entry
        // values.
        s.IsUseOwnLogin = true;
        s.IsOpenSDK = false;
        s.version = "000100";
        // Read when GameSetting is built, so Program must set NeedTutorial before the first scene
        // loads, as it does.
        s.IsNeedTutorial = NeedTutorial;
        // Each text array has three entries in the Language order. These fresh arrays replace any
        // earlier value, since Settings runs after Inspector and Fill.
        s.LoadingTipsText = new[] { "Loading...", "加载中...", "読み込み中..." };
        s.DisConnectTipsText = new[] { "Disconnected from the server.", "与服务器断开连接。", "サーバーとの接続が切れました。" };
        s.CancelText = new[] { "Cancel", "取消", "キャンセル" };
        s.ConfirmText = new[] { "OK", "确定", "OK" };
        s.TryAgainText = new[] { "Try again", "重试", "再試行" };
        s.GameHasNewVersionText = new[] { "A new version must be installed.", "游戏有新版本，请更新。", "新しいバージョンがあります。" };
        s.RecommendUpdateVersionText = new[] { "A new version is out. Update now?", "有新版本，是否更新？", "新しいバージョンがあります。更新しますか？" };
        s.HasLoginNewVersionText = new[] { "The game was updated. Please log in again.", "游戏已更新，请重新登录。", "ゲームが更新されました。" };
        s.UpdateText = new[] { "Update", "更新", "更新" };
        s.ThisUpdateSizeText = new[] { "This update:", "本次更新：", "今回の更新：" };
        s.IsWifiText = new[] { "You are on Wi-Fi.", "当前为WiFi网络。", "Wi-Fi接続中です。" };
        s.IsNotWifiText = new[] { "You are not on Wi-Fi.", "当前非WiFi网络。", "Wi-Fi接続ではありません。" };
        s.UpdateSizeText = new[] { "Size:", "大小：", "サイズ：" };
        s.UpdatingText = new[] { "Updating", "更新中", "更新中" };
        s.CdnChangeTips = new[] { "Download failed. Switch server?", "下载失败，是否切换服务器？", "ダウンロード失敗。サーバーを切り替えますか？" };
        s.Cdn1Text = new[] { "Server 1", "线路1", "サーバー1" };
        s.Cdn2Text = new[] { "Server 2", "线路2", "サーバー2" };
        // Set last, like the rest, with no entry value able to change it afterwards.
        s.BundleIsEncrypted = false;
    }
}
