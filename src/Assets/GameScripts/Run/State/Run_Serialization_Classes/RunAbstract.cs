/*
 * Stores one run's saved progress and converts it to and from a pipe-separated string
 * "id|status|GoalAchieved|NumOfFails", with status written as 0, 1 or 2.
 */
using UnityEngine;
using SimpleJSON;

[System.Serializable]
public class RunAbstract {
	
	public enum RunStatus
	{
		NOT_STARTED,
		FAILED,
		COMPLETED
	}
	public int id;
	public int IndexInQuest;
	public  RunStatus status;
	public RunGoal.GoalType goal;
	public int GoalAchieved;
	public int NumOfFails;

	public RunAbstract (int _id)
	{
		id = _id;
		status = RunStatus.NOT_STARTED;
	}
	
	public RunAbstract(string runDecoded)
	{
		mDecode(runDecoded);
	}

	public RunAbstract(int runId, bool openCup)
	{
		SetOpenCup(runId);
	}
	public RunAbstract(string runDecoded, bool openCup)
	{
		mDecodeCompleted(runDecoded);
	}
	
	/// <summary>
	/// Example: id 7, FAILED, GoalAchieved 2, NumOfFails 1 gives "7|1|2|1".
	/// </summary>
	public string mEncode()
	{
		string runEncoded = string.Empty;
		runEncoded += id+"|";
		if(status == RunStatus.NOT_STARTED)
			runEncoded+="0|";
		if(status == RunStatus.FAILED)
			runEncoded+="1|";
		if(status == RunStatus.COMPLETED)
			runEncoded+="2|";
		runEncoded+=GoalAchieved+"|";
		runEncoded+=NumOfFails;
		
		return runEncoded;
	}
	
	/// <summary>
	/// Three-field strings decode with NumOfFails 0, e.g. "4|2|1" gives id 4, COMPLETED,
	/// GoalAchieved 1. An unrecognised status digit leaves status at its current value.
	/// </summary>
	public void mDecode(string r)
	{
		string[] decodeRun  = r.Split('|');
		id  = int.Parse(decodeRun[0]);
		if(decodeRun[1] == "0")
			status  = RunStatus.NOT_STARTED;
		if(decodeRun[1] == "1")
			status  = RunStatus.FAILED;
		else if(decodeRun[1] == "2")
			status  = RunStatus.COMPLETED;
		GoalAchieved = int.Parse(decodeRun[2]);
		
		if(decodeRun.Length < 4)
		{
			NumOfFails  = 0;
		}
		else
		{
			NumOfFails  = int.Parse(decodeRun[3]);
		}
		
	}

	/// <summary>
	/// Marks the run completed with GoalAchieved -1 and no fails.
	/// </summary>
	public void SetOpenCup(int runId)
	{
		id = runId;
		status = RunStatus.COMPLETED;
		GoalAchieved = -1;
		NumOfFails = 0;
	}
	
	/// <summary>
	/// Reads the same format as mDecode but ignores the status field and forces COMPLETED.
	/// </summary>
	public void mDecodeCompleted(string r)
	{
		string[] decodeRun  = r.Split('|');
		id  = int.Parse(decodeRun[0]);
		status  = RunStatus.COMPLETED;
		GoalAchieved = int.Parse(decodeRun[2]);
		
		if(decodeRun.Length < 4)
		{
			NumOfFails  = 0;
		}
		else
		{
			NumOfFails  = int.Parse(decodeRun[3]);
		}
	}
}
