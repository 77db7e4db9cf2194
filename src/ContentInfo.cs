/*
 * Holds one lesson content record read from a Hashtable, with chapter and lesson numbers, IDs, a
 * title and English and Myanmar text. The constructor and SetData fill the same fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class ContentInfo
{
	public int ChapterNum;
	public int LessonNum;
	public string ContentID;
	public string TextID;
	public string Title;
	public string ContentEng;
	public string ContentMM;

	public ContentInfo(Hashtable data)
	{
		SetData(data);
	}

	public void SetData(Hashtable data)
	{		
		// Numbers are parsed as double and then cast, which truncates, so 3.9 becomes 3.
		ChapterNum = (int)PR_Utility.ParseDouble(data, "chapter_num");
		LessonNum = (int)PR_Utility.ParseDouble(data, "lesson_num");
		ContentID =  PR_Utility.ParseString( data, "content_id" );
		TextID =  PR_Utility.ParseString( data, "text_id" );
		Title = PR_Utility.ParseString(data, "title");
		ContentEng = PR_Utility.ParseString(data, "content_eng");
		ContentMM = PR_Utility.ParseString(data, "content_mm");


	}
}
