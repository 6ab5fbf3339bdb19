/*
 * Shows a slider that counts down a skill's guide phase. CreatProcess instantiates the prefab from
 * Resources under the given parent, binds the skill and its name, and leaves the bar hidden. The
 * SetProcess coroutine shows it and counts down locally by frame time. The ClickSelectClearID
 * event hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SKillGuidProcess : MonoBehaviour {
    const string Path = "Prefabs/SkillPrefab/GuidProcess";
    public UnityEngine.UI.Slider Process;
    public UnityEngine.UI.Text SkillName;
    public SkillTrigger Skillinfo;
    float GuidTime;
    public static SKillGuidProcess CreatProcess(SkillTrigger Skill, Transform Parent)
    {
        GameObject go = Instantiate(Resources.Load(Path)) as GameObject;
        SKillGuidProcess process = go.GetComponent<SKillGuidProcess>();
        go.transform.SetParent(Parent);
        go.transform.localScale = Vector3.one;
        process.SetInfo(Skill);
        go.SetActive(false);
        // The sound plays only for skill Type 6 on the local player's seat; NFLSceneManager.player
        // must be set.
        if (Skill.SkillInfo.Type==6&& Skill.Setid== NFLSceneManager.player.seatID&&!SourceManager2.ins.GetAudioSoundStatus("Abnormal_repair"))
        {
            SourceManager2.ins.PlayAudioSound("Abnormal_repair");
        }
        return process;
    }


    public void SetInfo(SkillTrigger SkillInfo)
    {
        Skillinfo = SkillInfo;
        SkillName.text = SkillInfo.SkillInfo.SkillName;
    }

    private void Awake()
    {
        MesgerEvent.AddEvent(MesgerEvent.EventEnum.ClickSelectClearID, WreckShip);
    }

    private void OnDestroy()
    {
        MesgerEvent.RemoveEvent(MesgerEvent.EventEnum.ClickSelectClearID, WreckShip);
    }

    void WreckShip()
    {
        StopCoroutine(SetProcess());
        HideProcess();
    }

    public IEnumerator SetProcess()
    {
        GuidTime = Skillinfo.GuidTime;

        gameObject.SetActive(true);
        while (GuidTime>0)
        {
            // Fill is the remaining fraction of SetupTime: with SetupTime 4 and 3 seconds left the
            // slider reads 0.75.
            Process.value = GuidTime / Skillinfo.SkillInfo.SetupTime;
            GuidTime -= Time.deltaTime;
            yield return null;
        }
        GuidTime = 0;
        Process.value = 0;
    }

    public void HideProcess()
    {
        gameObject.SetActive(false);
        GuidTime = 0;
    }
}
