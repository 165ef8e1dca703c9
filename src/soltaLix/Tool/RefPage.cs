/*
 * Pages through a set of GameObjects, showing only the current page and hiding the previous or
 * next button at the ends.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class RefPage : MonoBehaviour
	{
		private int curPage;

		// core

		public GameObject buttonPrev;
		public GameObject buttonNext;

		public GameObject[] page;

		// func

		public void AddPage(int value)
		{
			page[curPage].SetActive(false);

			// Example: with 3 pages at index 0, AddPage(1) shows page 1 and enables both buttons.
			curPage += value;

			page[curPage].SetActive(true);

			buttonPrev.SetActive(curPage > 0);
			buttonNext.SetActive(curPage+1 < page.Length);
		}
	}
}
