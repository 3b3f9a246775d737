/*
 * Level list for one difficulty, named by key, which is both its save file name and the Difficulty
 * parsed when a level starts. Level state lives in DifficultyData: Lock, LockAD (the level a video
 * unlocks), UnlockButNotFinished, Finished with times, and Selected. Awake loads or seeds that
 * data and asks the circular scroll view for 500 cells. NormalCallBack turns each level's state
 * into its cell's look and click action. Each Add method saves at once, and UpdateList redraws the
 * cells after a change.
 */
using CircularScrollView;
using Helper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelScrollView : MonoBehaviour
{
    public string key = Difficulty.Simple.ToString();
    [SerializeField]
    public string difficult = "简单";

    DifficultyData difficultyData = new DifficultyData();

    UICircularScrollView uiCircularSV;

    private void Awake()
    {
        Read();
        Write();
        uiCircularSV = GetComponent<UICircularScrollView>();
        // Init hands NormalCallBack to the scroll view before ShowList asks for the cells it
        // fills.
        uiCircularSV.Init(NormalCallBack);
        // 500 cells are requested, numbered 1 to 500 like the levels Read seeds.
        uiCircularSV.ShowList(500);
    }

    private void OnEnable()
    {
        // The panel is placed 2000 units to the right before GotoCenter, so it slides in every
        // time it is enabled, such as on each tab switch.
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(2000f, 0);
        ModuleManager.Instance.animationManager.GotoCenter(transform, 0.3f);
    }

    private void NormalCallBack(GameObject cell, int index)
    {
        cell.transform.Find("Text").GetComponent<Text>().text = index.ToString();
        // States are tested in the order Lock, Finished, UnlockButNotFinished, LockAD, so a level
        // found in several lists takes the first match. Selected is checked separately afterwards
        // and overrides both the look and the click action.
        if (difficultyData.Lock.Contains(index))
        {
            cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.Lock);
        }
        else if (difficultyData.Finished.Contains(index))
        {
            cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.Finished);
            // Shows the stored finish time, or 0 when the level has no entry.
            TransformHelper.FindChildByName(cell.transform, "Time").GetComponent<Text>().text = GetFinishTimeByLevel(index).ToString();
            // Handlers are cleared before binding because UpdateList can bind the same cell again;
            // otherwise one click would run several handlers.
            cell.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                StaticConstVariable.difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), key);
                StaticConstVariable.selectLevel = index;
                StaticConstVariable.gameMode = GameMode.SelectLevel;
                // Builds the per-level file name, for example Simple_12, and deletes that file
                // before GameWindow opens. Only this finished-level branch deletes it.
                string file = $"{StaticConstVariable.difficulty}_{StaticConstVariable.selectLevel}";
                ModuleManager.Instance.iOManager.DeleteFile(file);
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
            });
        }
        else if (difficultyData.UnlockButNotFinished.Contains(index))
        {
            cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.UnlockButNotFinished);
            cell.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                // Selecting first and then redrawing moves the Selected highlight to this level
                // before the game opens.
                AddSelected(index);
                UpdateList();
                StaticConstVariable.gameMode = GameMode.SelectLevel;
                StaticConstVariable.difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), key);
                StaticConstVariable.selectLevel = index;
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
            });
        }
        else if (difficultyData.LockAD.Contains(index))
        {
            // With ads turned off, the ad-locked level just looks locked and no new handler is
            // bound.
            if (ModuleManager.Instance.advManager.isOpenAdv == true)
            {
                cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.LockAD);
                cell.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                cell.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ModuleManager.Instance.advManager.ShowVideo();
                    ModuleManager.Instance.adEvent.RemoveEventListener(AdEventId.RewardSucccess);
                    ModuleManager.Instance.adEvent.AddEventListener(AdEventId.RewardSucccess, delegate (string value)
                    {
                        ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                        // After the video, this level becomes playable and selected, and the level
                        // after it becomes the new video-locked one.
                        UnlockNextLevel(index);
                        StaticConstVariable.gameMode = GameMode.SelectLevel;
                        StaticConstVariable.difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), key);
                        StaticConstVariable.selectLevel = index;
                        ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
                        StaticConstVariable.rewardCoin.uploadRewardCount++;
                        ModuleManager.Instance.rewardCoinManager.Write();
                        Dictionary<string, string> parm = new Dictionary<string, string>();
                        parm.Add("scene", "解锁下一关");
                        parm.Add("adid", "YOUR_AD_ID");
                        parm.Add("times", StaticConstVariable.rewardCoin.uploadRewardCount.ToString());
                        ModuleManager.Instance.uploadEventManager.UploadEvent("ct_rewarded_video_scenes", parm);
                    });
                });
            }
            else
            {
                cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.Lock);
            }
        }
        // This is not an else-if. A selected level that is also in Finished or
        // UnlockButNotFinished is redrawn as Selected, and its click only opens the game, without
        // the file deletion of the Finished branch.
        if (difficultyData.Selected.Contains(index))
        {
            cell.transform.GetComponent<LevelItemCtrl>().SetState(LevelItemState.Selected);
            cell.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            cell.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                ModuleManager.Instance.audioManger.PlayButtonClickAudio();
                StaticConstVariable.gameMode = GameMode.SelectLevel;
                StaticConstVariable.difficulty = (Difficulty)Enum.Parse(typeof(Difficulty), key);
                StaticConstVariable.selectLevel = index;
                ModuleManager.Instance.windowManager.OpenWindow(WindowType.GameWindow);
            });
        }
    }

    /// <summary>
    /// The post-increment passes the old value to AddSelected and the next value to AddLockAD. For
    /// level 5, level 5 is unlocked and selected, then LockAD is reset to hold only 6, which is
    /// taken out of Lock.
    /// </summary>
    public void UnlockNextLevel(int level)
    {
        AddUnlockButNotFinished(level);
        AddSelected(level++);
        AddLockAD(level);
        UpdateList();
    }

    private void Read()
    {
        // A missing save gives null, which seeds a fresh list: level 1 playable, level 2
        // unlockable by video, and levels 3 to 500 locked.
        difficultyData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<DifficultyData>(key);
        if (difficultyData == null)
        {
            difficultyData = new DifficultyData();
            AddUnlockButNotFinished(1);
            AddLockAD(2);
            for (int i = 3; i <= 500; i++)
            {
                AddLock(i);
            }
        }
    }

    public void Write()
    {
        ModuleManager.Instance.iOManager.WriteToJsonAndSave(difficultyData, key);
    }

    public void AddFinish(int level, int time)
    {
        // Finishing takes the level out of UnlockButNotFinished. The time stored under a key such
        // as Finish7 replaces any earlier time for that level.
        if (difficultyData.UnlockButNotFinished.Contains(level))
            difficultyData.UnlockButNotFinished.Remove(level);
        difficultyData.Finished.Add(level);
        difficultyData.finishLevelToTimeDic["Finish" + level] = time;
        Write();
    }

    public void AddSelected(int level)
    {
        // Selected is cleared first, so it holds one level. The level is also copied into the
        // field of StaticConstVariable.selectLevelData that matches this key; a key matching none
        // of the four difficulties skips that step.
        difficultyData.Selected.Clear();
        difficultyData.Selected.Add(level);
        if (key == Difficulty.Simple.ToString())
        {
            StaticConstVariable.selectLevelData.simpleSelect = level;
            ModuleManager.Instance.selectLevelDataManager.Write();
        }
        else if (key == Difficulty.Middle.ToString())
        {
            StaticConstVariable.selectLevelData.middleSelect = level;
            ModuleManager.Instance.selectLevelDataManager.Write();
        }
        else if (key == Difficulty.Difficult.ToString())
        {
            StaticConstVariable.selectLevelData.difficultSelect = level;
            ModuleManager.Instance.selectLevelDataManager.Write();
        }
        else if (key == Difficulty.Master.ToString())
        {
            StaticConstVariable.selectLevelData.masterSelect = level;
            ModuleManager.Instance.selectLevelDataManager.Write();
        }
        Write();
    }

    public void AddLockAD(int level)
    {
        if (difficultyData.Lock.Contains(level))
            difficultyData.Lock.Remove(level);
        // LockAD is cleared first, so only one level at a time waits for a video.
        difficultyData.LockAD.Clear();
        difficultyData.LockAD.Add(level);
        Write();
    }

    public int GetLockAD()
    {
        if (difficultyData.LockAD.Count > 0)
        {
            return difficultyData.LockAD[0];
        }
        else
        {
            return 1;
        }
    }

    public void AddUnlockButNotFinished(int level)
    {
        if (difficultyData.Lock.Contains(level))
            difficultyData.Lock.Remove(level);
        difficultyData.UnlockButNotFinished.Add(level);
        Write();
    }

    public void AddLock(int level)
    {
        difficultyData.Lock.Add(level);
        Write();
    }

    private int GetFinishTimeByLevel(int level)
    {
        if (difficultyData.finishLevelToTimeDic.ContainsKey("Finish" + level))
        {
            return difficultyData.finishLevelToTimeDic["Finish" + level];
        }
        return 0;
    }

    public void UpdateList()
    {
        uiCircularSV.UpdateList();
    }

    public int GetFinishCount()
    {
        // Counts dictionary keys, so a level finished twice counts once.
        return difficultyData.finishLevelToTimeDic.Count;
    }

    public int GetPlayCount()
    {
        // Counts the levels before the ad-locked one: LockAD 6 gives 5, and the fresh seed with
        // LockAD 2 gives 1.
        return GetLockAD() - 1;
    }

    /// <summary>
    /// Returns the mean of the stored finish times, 0 when no level is finished.
    /// </summary>
    public int GetAveragePlayTime()
    {
        int count = 0;
        foreach (var item in difficultyData.finishLevelToTimeDic.Values)
        {
            count += item;
        }
        // Integer division truncates; for example, times 30 and 45 give 75 / 2 = 37.
        return GetFinishCount() == 0 ? 0 : count / GetFinishCount();
    }
}
