// Stands in for EnhancedScroller (EnhancedUI's recycling scroll list): ReloadData asks the delegate
// for the number of cells, their sizes and their views, and places every cell under the
// ScrollRect's content, whose height becomes the sum of the sizes. Cell views of the last reload
// are deactivated and handed out again by GetCellView. No scrolling or culling is rebuilt.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI
{
	public class SmallList<T>
	{
		List<T> data = new List<T>();

		public int Count
		{
			get { return data.Count; }
		}

		public T this[int i]
		{
			get { return data[i]; }
		}

		public void Add(T item)
		{
			data.Add(item);
		}
	}
}

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
	}

	public class EnhancedScroller : MonoBehaviour
	{
		public ScrollRect ScrollRect;

		public IEnhancedScrollerDelegate Delegate { get; set; }

		List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
		List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();

		public void ReloadData()
		{
			foreach (EnhancedScrollerCellView cell in activeCells)
			{
				cell.gameObject.SetActive(false);
				recycledCells.Add(cell);
			}
			activeCells.Clear();

			float size = 0;
			int count = Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				size += Delegate.GetCellViewSize(this, i);
				activeCells.Add(Delegate.GetCellView(this, i, i));
			}
			ScrollRect.content.sizeDelta = new Vector2(ScrollRect.content.sizeDelta.x, size);
		}

		// Hands out a recycled view first (oldest first, so the content's children stay in cell
		// order), else a new copy of the prefab under the content.
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			if (recycledCells.Count > 0)
			{
				EnhancedScrollerCellView cell = recycledCells[0];
				recycledCells.RemoveAt(0);
				cell.gameObject.SetActive(true);
				return cell;
			}
			GameObject obj = Instantiate(cellPrefab.gameObject);
			obj.transform.SetParent(ScrollRect.content);
			obj.SetActive(true);
			return obj.GetComponent<EnhancedScrollerCellView>();
		}
	}
}
