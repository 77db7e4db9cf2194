using UnityEngine;
using System.Collections;

/// <summary>
/// The port state control inspector's quiz. txtQuestions is a JSON array of the objects PSC_Question
/// reads; answer_index counts the answers from 1 (answer01). A right answer moves to the next
/// question, a wrong one angers the inspector; after the last one he leaves and the player walks on.
/// </summary>
public class UI_PSC_QuestionBox : HUDBox
{
	public	TextAsset			txtQuestions;
	public	FontSelector		txtQuestion;

	/// <summary>
	/// The answer rows in order, each with a UI_Button and its label; they are numbered 1 to 5 here.
	/// </summary>
	public	PSC_AnswerBox[]		answerBoxes;

	private	ArrayList			questions;
	private	PSC_Question		curQuestion;
	private	int					curQuestionIndex;


	#region Singleton
	private static UI_PSC_QuestionBox s_Instance = null;

	public static UI_PSC_QuestionBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_PSC_QuestionBox)) as UI_PSC_QuestionBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_PSC_QuestionBox object. \n You have to have exactly one UI_PSC_QuestionBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	protected override void Started()
	{
		for (int i = 0; i < answerBoxes.Length; i++)
		{
			answerBoxes[i].index = i + 1;
			answerBoxes[i].GetComponent<UI_Button>().AddEventListener(gameObject, "onAnswer0" + (i + 1), "onSelectionChanged");
		}
	}

	public override void Show()
	{
		base.Show();

		questions = txtQuestions.text.toArrayList();
		curQuestionIndex = 0;
		ShowQuestion();
	}

	void ShowQuestion()
	{
		curQuestion = new PSC_Question((Hashtable)questions[curQuestionIndex]);
		string[] answers = { curQuestion.answer01, curQuestion.answer02, curQuestion.answer03, curQuestion.answer04, curQuestion.answer05 };

		txtQuestion.SetText(curQuestion.question, false);
		for (int i = 0; i < answerBoxes.Length; i++)
		{
			answerBoxes[i].GetComponentInChildren<FontSelector>().SetText(answers[i], false);
		}
	}

	void CheckAnswer(int row)
	{
		if (answerBoxes[row].index != curQuestion.answer_index)
		{
			Inspector.instance.IncreaseAngryLevel();
			return;
		}

		curQuestionIndex++;
		if (curQuestionIndex < questions.Count)
		{
			ShowQuestion();
			return;
		}

		PlayerProfile.TalkedToInspector = true;
		PlayerProfile.PSCExamPassed = true;
		ScoresManager.instance.ScorePassedPSC();

		Inspector.instance.ReduceAngryLevel();
		Inspector.instance.MakeSleep();

		Hide();
		IngameHUDMenu.instance.Show();
		PlayerController.instance.SetCharacterControllable(true);
	}

	void onAnswer01()
	{
		CheckAnswer(0);
	}

	void onAnswer02()
	{
		CheckAnswer(1);
	}

	void onAnswer03()
	{
		CheckAnswer(2);
	}

	void onAnswer04()
	{
		CheckAnswer(3);
	}

	void onAnswer05()
	{
		CheckAnswer(4);
	}

	/// <summary>
	/// The inspector does not let the player leave the quiz.
	/// </summary>
	protected override void onBack()
	{
	}
}
