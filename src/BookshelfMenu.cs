/*
 * Bookshelf screen with eight book buttons, each wired in Started to its own handler by method
 * name. A handler does one of three things: it opens a book through CreateBook, it shows a short
 * red text message, or it raises an OK/Cancel message box tagged with a code. CreateBook records
 * the read score and stores the chosen book in GlobalVariables before moving on to the book
 * details menu. onMessageBoxOKClicked receives the message box code and opens the matching
 * document link.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookshelfMenu : Menu 
{
	public UI_Button btnBook01;
	public UI_Button btnBook02;
	public UI_Button btnBook03;
	public UI_Button btnBook04;
	public UI_Button btnBook05;
	public UI_Button btnBook06;
	public UI_Button btnBook07;
	public UI_Button btnBook08;

	protected override void Started()
	{
		base.Started();

		// Handlers are given as method-name strings, so each string must match one of the private
		// onBookNN methods below.
		btnBook01.AddEventListener(gameObject, "onBook01", "onSelectionChanged");
		btnBook02.AddEventListener(gameObject, "onBook02", "onSelectionChanged");
		btnBook03.AddEventListener(gameObject, "onBook03", "onSelectionChanged");
		btnBook04.AddEventListener(gameObject, "onBook04", "onSelectionChanged");
		btnBook05.AddEventListener(gameObject, "onBook05", "onSelectionChanged");
		btnBook06.AddEventListener(gameObject, "onBook06", "onSelectionChanged");
		btnBook07.AddEventListener(gameObject, "onBook07", "onSelectionChanged");
		btnBook08.AddEventListener(gameObject, "onBook08", "onSelectionChanged");

	}

	public override void SetupMenu()
	{
		base.SetupMenu();
	}

	protected override void onBack()
	{
		if(GlobalVariables.bShowDebug) Debug.Log("Hiding Bookshelf menu.");
		DestroyMenu();
		//hide box
		IngameMenuManager.instance.DestroyBox();
		Deactivate();
	}

	private void onBook01()
	{
		CreateBook(0);

	}
	private void onBook02()
	{
		CreateBook(1);
	}
	private void onBook03()
	{
		UI_MessageBox_Text.instance.Show("ID_BookDataNotAvailable", Color.red, 2f, true);
	}
	private void onBook04()
	{
		CreateBook(3);
	}
	private void onBook05()
	{
		UI_MessageBox_Text.instance.Show("ID_BookDataNotAvailable", Color.red, 2f, true);
	}
	private void onBook06()
	{		
		UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_DownloadableContent_Flyer", MessageBoxType.OK_CANCEL, 2, true);
	}
	private void onBook07()
	{
		UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_DownloadableContent_Brochure", MessageBoxType.OK_CANCEL, 3, true);
	}
	private void onBook08()
	{
		CreateBook(7);
	}

	/// <summary>
	/// The index is zero-based: button 4 calls CreateBook(3), which stores 3 as curBookIndex and
	/// casts it to BookType. BookType's values must therefore line up with these button positions.
	/// </summary>
	private void CreateBook(int index)
	{
		ScoresManager.instance.ScoreReadBook(index);

		GlobalVariables.curBookIndex = index;
		GlobalVariables.bookType = (BookType)index;
		CreateNextMenu(IngameMenuType.BookDetailsMenu);
	}

	private void GoToDetails()
	{
		CreateNextMenu(IngameMenuType.BookDetailsMenu);
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		// These codes match the ones passed to Show by onBook06 (2) and onBook07 (3); any other
		// code does nothing.
		if(returnedCode==2)
		{
			Application.OpenURL("https://downloads.example/downloadables/Company_Flyer.pdf");
		}
		else if(returnedCode==3)
		{
			Application.OpenURL("https://downloads.example/downloadables/Company_EBrochure.pdf");
		}
		
	}
}
