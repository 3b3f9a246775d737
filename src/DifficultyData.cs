/*
 * Integer lists for Finished, UnlockButNotFinished, Lock, LockAD and Selected, plus a string-keyed
 * map to int times.
 */
using System.Collections.Generic;


public class DifficultyData
{
    public List<int> Finished = new List<int>();
    public List<int> UnlockButNotFinished = new List<int>();

    public List<int> Lock = new List<int>();
    public List<int> LockAD = new List<int>();
   
    public List<int> Selected=new List<int>();

    public Dictionary<string, int> finishLevelToTimeDic = new Dictionary<string, int>();
}
