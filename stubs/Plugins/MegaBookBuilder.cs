// Stands in for MegaBookBuilder (MegaFiers' page-turning 3D book, a renderer): it keeps the page
// number (0 = cover, up to NumPages) and holds the textures given to its pages.
using System.Collections.Generic;
using UnityEngine;

public class MegaBookBuilder : MonoBehaviour
{
	public float page;
	public int NumPages = 10;
	public Dictionary<int, Texture2D> pageTextures = new Dictionary<int, Texture2D>();

	public void NextPage()
	{
		if (page < NumPages)
			page++;
	}

	public void PrevPage()
	{
		if (page > 0)
			page--;
	}

	public int GetCurrentPage()
	{
		return (int)page;
	}

	public void SetPageTexture(Texture2D tex, int pageIndex)
	{
		pageTextures[pageIndex] = tex;
	}
}
