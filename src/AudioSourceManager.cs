/*
 * Plays named clips from Resources/Music through a pool of AudioSource components on this
 * GameObject, chosen by AudioEnum and cached by name after the first load. Index 0 is the looping
 * background source. One-shot effects take an idle source from index 1 upward, and a new source is
 * added when none is idle. While the pool holds more than five sources, a one-shot's source is
 * destroyed after its clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioSourceManager : MonoBehaviour
{
    private static AudioSourceManager _ins;
    public static AudioSourceManager Ins
    {
        get
        {
            return _ins;
        }
    }

    /// <summary>
    /// Index 0 is the background source; entries are added and destroyed at runtime, so the count
    /// varies.
    /// </summary>
    private List<AudioSource> audioSourceList = new List<AudioSource>();

    private AudioSource audioSource;

    /// <summary>
    /// A name that fails to load is cached as null, so later requests return null without loading
    /// again.
    /// </summary>
    private Dictionary<string, AudioClip> clipDic;
    private void Awake()
    {
        _ins = this;

        clipDic = new Dictionary<string, AudioClip>();

        audioSourceList = new List<AudioSource>();
        // Five is also the size at or below which RemoAudio and StopBossWaterSkill keep sources
        // instead of destroying them.
        for (int i = 0; i < 5; i++)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            audioSourceList.Add(source);
        }
    }

    private AudioSource GetAudioSource()
    {
        // Starts at 1 so the background source is never handed out for effects; with sources 1 to
        // 4 all playing, a sixth is added and returned.
        for (int i = 1; i < audioSourceList.Count; i++)
        {
            if (!audioSourceList[i].isPlaying)//判断音源是否是空闲的
            {
                return audioSourceList[i];//返回空闲的音源播放
            }
        }
        //如果没有空闲的  就在加个空闲源
        AudioSource source = this.gameObject.AddComponent<AudioSource>();
        audioSourceList.Add(source);
        return source;
    }



    public AudioClip LoadAudioClip(string musicName)
    {
        if (clipDic.ContainsKey(musicName))
        {
            return clipDic[musicName];
        }

        AudioClip clip = Resources.Load<AudioClip>("Music/" + musicName);

        clipDic.Add(musicName, clip);

        return clip;
    }

    /// <summary>
    /// BGM1 and BGM2 go to the looping background source, the three tower attacks play once at half
    /// volume, and the rest play once at full volume; a value with no case plays nothing.
    /// </summary>
    public void Play(AudioEnum en)
    {
        switch (en)
        {
            case AudioEnum.BGM1:
                Play("BGM1",false);
                break;
            case AudioEnum.BGM2:
                Play("BGM2", false);
                break;
            case AudioEnum.UI:
                Play("UI按键", true);
                break;
            case AudioEnum.UIDisable:
                Play("不可点击_错误", true);
                break;
            case AudioEnum.BuffAppear:
                Play("翻书", true);
                break;
            // Routed through StopOneShot so a source still holding this clip is stopped and
            // cleared before the sound plays again.
            case AudioEnum.ChooseBuff:
                StopOneShot("选择buff后", true);
                break;
            case AudioEnum.End:
                Play("游戏结束", true);
                break;
            case AudioEnum.BossDie:
                Play("BOSS死亡", true);
                break;
            case AudioEnum.AttackTower:
                Play("敌人攻击塔", true);
                break;
            case AudioEnum.DragTower:
                Play("拖动宝石时", true);
                break;
            case AudioEnum.PutTower:
                Play("放下宝石", true);
                break;
            case AudioEnum.FireTAttack:
                Play("火攻击", true,0.5f);
                break;
            case AudioEnum.WaterTAttack:
                Play("水攻击", true, 0.5f);
                break;
            case AudioEnum.WoodTAttack:
                Play("木攻击", true, 0.5f);
                break;
            case AudioEnum.LightningSkill:
                Play("电技能",true);
                break;
            case AudioEnum.FireSkill:
                Play("火焰喷射", true);
                break;
            case AudioEnum.FinalScore:
                Play("结算分数", true);
                break;
            case AudioEnum.BossWaterSkill:
                PlayBossWaterSkill("气泡");
                break;
            case AudioEnum.WaterTowerSkill:
                Play("冰淇淋技能", true);
                break;
            case AudioEnum.WoodSkill:
                Play("玉米狙击子弹", true);
                break;
            case AudioEnum.Upgrade:
                Play("合成", true);
                break;
            case AudioEnum.Gold:
                Play("金币", true);
                break;
            case AudioEnum.GuideOpenBox:
                Play("新手引导开宝箱", true);
                break;
            case AudioEnum.OpenTowerPlace:
                Play("开启塔位",true);
                break;
        }
    }

    /// <summary>
    /// Background mode returns early when source 0 already holds the same cached clip instance, so
    /// asking for the current BGM again does not restart it.
    /// </summary>
    private void Play(string musicName, bool isOneShot, float volume = 1)
    {
        AudioClip ac = LoadAudioClip(musicName);
        AudioSource audioSource;

        if (isOneShot)
        {
            audioSource = GetAudioSource();
            audioSource.clip = ac;
            audioSource.loop = false;
            StartCoroutine(RemoAudio(audioSource,ac));
        }
        else
        {
            audioSource = audioSourceList[0];
            if (audioSource.clip == ac)
            {
                return;
            }
            audioSource.clip = null;
            audioSource.clip = ac;
            audioSource.loop = true;
        }
        audioSource.Play();

        // Set after Play and defaulting to 1, so each call overrides any volume UpdateAudioVal
        // gave this source.
        audioSource.volume = volume;
    }

    AudioSource bossWaterSkillAS;
    /// <summary>
    /// Unlike a one-shot Play, no RemoAudio is started, so the source stays pooled until
    /// StopBossWaterSkill runs.
    /// </summary>
    private void PlayBossWaterSkill(string musicName, float volume = 1)
    {
        Debug.Log("BOSS气泡技能 38秒钟，所以不用循环播放");
        AudioClip ac = LoadAudioClip(musicName);
        bossWaterSkillAS = GetAudioSource();
        bossWaterSkillAS.clip = ac;
        bossWaterSkillAS.loop = false;
        bossWaterSkillAS.Play();
        bossWaterSkillAS.volume = volume;
    }

    public void StopBossWaterSkill()
    {
        Debug.Log("BOSS气泡技能结束");
        if (bossWaterSkillAS != null)
        {
            bossWaterSkillAS.Stop();
            bossWaterSkillAS.clip = null;
            // At five or fewer sources the stopped source stays in the pool with no clip, and the
            // reference is kept.
            if (audioSourceList.Count>5)
            {
                audioSourceList.Remove(bossWaterSkillAS);
                Destroy(bossWaterSkillAS);
                bossWaterSkillAS = null;
            }
        }
    }

    public void StopBGAudio()
    {
        if (audioSourceList[0].isPlaying)
        {
            audioSourceList[0].Stop();
        }
    }

    public void RestartBGAudio()
    {
        if (!audioSourceList[0].isPlaying)
        {
            audioSourceList[0].Play();
        }
    }

    /// <summary>
    /// The pool size is checked once, when the one-shot starts; e.g. a sixth source added for a
    /// 2-second clip is removed and destroyed 2 seconds later, while at five sources the coroutine
    /// ends at once.
    /// </summary>
    IEnumerator RemoAudio(AudioSource tmpAudioSource, AudioClip au)
    {
        if (audioSourceList.Count > 5)
        {
            yield return new WaitForSeconds(au.length);
            audioSourceList.Remove(tmpAudioSource);
            Destroy(tmpAudioSource);
        }

    }

    /// <summary>
    /// Applies the saved BgmVal to every source, effects included; PlayerPrefs.GetFloat gives 0 for
    /// a key that was never saved.
    /// </summary>
    public void UpdateAudioVal()
    {
        foreach (var item in audioSourceList)
        {
            if (item)
            {
                item.volume = PlayerPrefs.GetFloat("BgmVal");
            }
        }
    }

    /// <summary>
    /// Only the first source with this clip name is removed; returning at once keeps the loop from
    /// going on over the changed list.
    /// </summary>
    public void DeleteAudio(string audioName)
    {
        foreach (var item in audioSourceList)
        {
            if (item && item.clip && item.clip.name == audioName)
            {
                audioSourceList.Remove(item);
                Destroy(item);
                return;
            }
        }
    }

    public void StopAudio(bool isStop)
    {
        // With isStop false, only paused sources go on; idle ones and finished one-shots stay quiet.
        foreach (var item in audioSourceList)
        {
            if (isStop && item)
            {
                item.Pause();
            }
            else if (item)
            {
                item.UnPause();
            }
        }
    }

    private bool AudioIsTrue(string audioName)
    {
        foreach (var item in audioSourceList)
        {
            if (item && item.clip && item.clip.name == audioName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Frees the first source holding this clip, then plays the name again; isOneShot is passed on
    /// to Play unchanged.
    /// </summary>
    private void StopOneShot(string musicName, bool isOneShot)
    {
        foreach (var item in audioSourceList)
        {
            if (item && item.clip && item.clip.name == musicName)
            {
                item.Stop();
                item.clip = null;
                break;
            }
        }
        Play(musicName, isOneShot);
    }

}
