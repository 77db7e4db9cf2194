/*
 * Plain score record for one user, filled from a parsed Hashtable by the Hashtable constructor
 * through SetData. The default constructor leaves strings null and numbers zero.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class ScoreData  
{
public string UserID;
public string Name;
public string PictureURL;
public string Type;
public double Score;
public double LevelNo;
public double Stars;
		
		public ScoreData()
		{
		}

		public ScoreData(Hashtable data)
		{
			SetData (data);
		}

		void SetData(Hashtable data)
		{
			UserID = PR_Utility.ParseString (data, "UserID");
			Name = PR_Utility.ParseString (data, "Name");
			PictureURL = PR_Utility.ParseString (data, "PictureURL");
			Type = PR_Utility.ParseString (data, "Type");
			// Score, level number and stars are all read as doubles.
			Score = PR_Utility.ParseDouble (data, "Score");
			LevelNo = PR_Utility.ParseDouble (data, "LevelNo");
			Stars = PR_Utility.ParseDouble (data, "Stars");
		}

		void UpdateScoreData()
		{
		}
}
