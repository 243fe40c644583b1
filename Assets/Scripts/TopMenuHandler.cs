/*
 * Each press flips the menu panel between shown and hidden.
 */
using UnityEngine;

public class TopMenuHandler : MonoBehaviour {

		public GameObject MenuPanel;

		public void OnMenuButtonPressed()
		{
				MenuPanel.SetActive (!MenuPanel.activeSelf);
		}
}
