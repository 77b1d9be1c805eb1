/*
 * Stores level records and general game info through the PreviewLabs PlayerPrefs. Keys are
 * "levelInfo{id}_Field" and "gameInfo_Field". The plain data classes below carry the values. Level
 * writes go through SaveLevel or FlushAll. Only the flushing calls (FlushAll, SaveGameInfo and the
 * two-argument SaveLevel) call Flush.
 */
using UnityEngine;
using System.Collections.Generic;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class SaveData : MonoBehaviour {

    public int _tutorialLevel;
    /// <summary>
    /// FlushAll writes every record in this list under the same keys as SaveLevel.
    /// </summary>
    public List<LevelInformation> _levelInfo = new List<LevelInformation>();
    public List<HighScore> _scores = new List<HighScore>();
    public List<PlayerInfo> _players = new List<PlayerInfo>();
    public bool _soundDisabled;
    public float _cameraMoveSpeed = 10.0f;
    public float _cannonMoveSpeed = 20.0f;
    public float _musicVolume = 0.6f;
    public float _sfxVolume = 0.6f;
    public bool _cameraAutoMove = true;

	public bool FlushAll(){
		
		foreach (LevelInformation l in _levelInfo) {
			PlayerPrefs.SetInt("levelInfo"+l.LevelID.ToString()+"_LevelID", l.LevelID);
			PlayerPrefs.SetInt("levelInfo"+l.LevelID.ToString()+"_HighScore", l.HighScore);
			PlayerPrefs.SetBool("levelInfo"+l.LevelID.ToString()+"_Completed", l.Completed);
			PlayerPrefs.SetInt("levelInfo"+l.LevelID.ToString()+"_Stars", l.Stars);
			PlayerPrefs.SetInt("levelInfo"+l.LevelID.ToString()+"_StarsAwarded", l.StarsAwarded);
		}
        PlayerPrefs.Flush();
		return true;
	}
	
	/// <summary>
	/// A level counts as saved when its stored _LevelID isn't 0, so a level with ID 0 is always
	/// reported as missing.
	/// </summary>
	public bool LevelExists(int levelID){
        if (PlayerPrefs.GetInt("levelInfo" + levelID + "_LevelID", 0) == 0)
        {
            return false;
        }
        return true;
	}
	
	/// <summary>
	/// The initializer replaces every GameInformation default with the stored value.
	/// </summary>
	public GameInformation GetGameInfo(){
		
		return new GameInformation{
			CurrentLevel = PlayerPrefs.GetInt("gameInfo_CurrentLevel"),
			CurrentLevelName = PlayerPrefs.GetString("gameInfo_CurrentLevelName"),
			NumberOfLevels = PlayerPrefs.GetInt("gameInfo_NumberOfLevels"),
			NextLevelSelect = PlayerPrefs.GetString("gameInfo_NextLevelSelect"),
			CurrentWorldSelect = PlayerPrefs.GetInt("gameInfo_CurrentWorldSelect"),
		};
		
	}
	
	/// <summary>
	/// Shifts the stored level number by world. For example, CurrentLevel 25 in world 2 gives 4.
	/// Any world number other than 2 or 3 returns the level unchanged.
	/// </summary>
	public int GetWorldLevel(){
		GameInformation gameInfo = GetGameInfo();
		
		if(gameInfo.CurrentWorldSelect==1)
			return gameInfo.CurrentLevel;
		if(gameInfo.CurrentWorldSelect==2)
			return gameInfo.CurrentLevel-21;
		if(gameInfo.CurrentWorldSelect==3)
			return gameInfo.CurrentLevel-42;
		
		return gameInfo.CurrentLevel;
	}
	
	public bool SaveGameInfo(GameInformation gameInfo){
		print("Saving Game Info");
		PlayerPrefs.SetInt("gameInfo_CurrentLevel",gameInfo.CurrentLevel);
		PlayerPrefs.SetString("gameInfo_CurrentLevelName",gameInfo.CurrentLevelName);
		PlayerPrefs.SetInt("gameInfo_NumberOfLevels",gameInfo.NumberOfLevels);
		PlayerPrefs.SetString("gameInfo_NextLevelSelect",gameInfo.NextLevelSelect);
		PlayerPrefs.SetInt("gameInfo_CurrentWorldSelect",gameInfo.CurrentWorldSelect);
		PlayerPrefs.Flush();
		return true;
	}
	
	/// <summary>
	/// LevelID in the result is replaced by the stored value, not kept from the argument.
	/// </summary>
	public LevelInformation GetLevel(int levelID){
		return new LevelInformation(levelID){
			LevelID = PlayerPrefs.GetInt("levelInfo"+levelID.ToString()+"_LevelID"),
			HighScore = PlayerPrefs.GetInt("levelInfo"+levelID.ToString()+"_HighScore"),
			Completed = PlayerPrefs.GetBool("levelInfo"+levelID.ToString()+"_Completed"),
			Stars = PlayerPrefs.GetInt("levelInfo"+levelID.ToString()+"_Stars"),
			StarsAwarded =  PlayerPrefs.GetInt("levelInfo"+levelID.ToString()+"_StarsAwarded")
		};	
	}
		
	/// <summary>
	/// Calls no Flush, so the values are written out only by a later flushing call.
	/// </summary>
	public bool SaveLevel(LevelInformation level){
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_LevelID", level.LevelID);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_HighScore", level.HighScore);
		PlayerPrefs.SetBool("levelInfo"+level.LevelID.ToString()+"_Completed", level.Completed);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_Stars", level.Stars);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_StarsAwarded", level.StarsAwarded);
		return true;
	}
	
	/// <summary>
	/// Writes the same keys as the overload above and then flushes, whatever value flush holds.
	/// </summary>
	public bool SaveLevel(LevelInformation level, bool flush){
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_LevelID", level.LevelID);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_HighScore", level.HighScore);
		PlayerPrefs.SetBool("levelInfo"+level.LevelID.ToString()+"_Completed", level.Completed);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_Stars", level.Stars);
		PlayerPrefs.SetInt("levelInfo"+level.LevelID.ToString()+"_StarsAwarded", level.StarsAwarded);
        PlayerPrefs.Flush();
		return true;
	}
	

}
	
public class HighScore{
	
	public string GamerTag{get;set;}
	public int Score{get;set;}
	
}

public class PlayerInfo{
	
	private List<Achievement> _achievements = new List<Achievement>();
	public string GamerTag{get;set;}
	public int Stars{get;set;}
	public int LevelsCompleted{get;set;}
	
}

public class Achievement{
	
	public string AchievementName{get;set;}
	public int Points{get;set;}
	
}

/// <summary>
/// All fields except GamerTag are persisted by SaveData.
/// </summary>
public class LevelInformation{
	
	public LevelInformation(int levelID){
		LevelID = levelID;
	}
	public int LevelID{get;set;}
	public int HighScore{get;set;}
	public bool Completed{get;set;}
	public int Stars{get;set;}
	public int StarsAwarded{get;set;}
	public string GamerTag{get;set;}
	
}

/// <summary>
/// These defaults apply only to objects made with new; GetGameInfo overwrites them all.
/// </summary>
public class GameInformation{
	public int CurrentLevel = 1;
	public string CurrentLevelName = "test";
	public int NumberOfLevels = 21;
	public string NextLevelSelect = "end";
	public int CurrentWorldSelect = 1;
}

public class StaticLevelInfo{
	
	public string LevelName{get;set;}
	public int LevelID{get;set;}
	public int OneStar{get;set;}
	public int TwoStar{get;set;}
	public int ThreeStar{get;set;}
	
}

public class StaticWorldInfo {
	public string WorldName { get; set; }
	public int WorldNumber { get; set; }
	public string WorldLevelText { get; set; }
	public int NumberOfLevels { get; set; }
}
