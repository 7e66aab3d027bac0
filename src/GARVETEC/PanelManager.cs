/*
 * AddPanel activates a child found by name and keeps it in a shown list, with the last added at
 * the end. RemovePanel and RemoveAllPanels deactivate panels and drop them from the list, and
 * SwitchPanel removes one panel, then adds another.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARVETEC
{
	/// <summary>
	/// Shows and hides the panels, the inactive children of its object, by name.
	/// </summary>
	public class PanelManager : MonoBehaviour
	{
		public static PanelManager Instance { get; private set; }

		private List<GameObject> m_shownPanels = new List<GameObject>();

		private void Awake()
		{
			Instance = this;
		}

		public GameObject GetPanel(string panelName)
		{
			// Only direct children are searched, and the first name match wins; with no match the
			// result is null, and AddPanel(string) then throws at SetActive.
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject panel = transform.GetChild(i).gameObject;
				if (panel.name == panelName)
				{
					return panel;
				}
			}
			return null;
		}

		public void AddPanel(string panelName)
		{
			AddPanel(GetPanel(panelName));
		}

		public void AddPanel(GameObject panel)
		{
			// Removing first moves an already shown panel to the end instead of listing it twice.
			m_shownPanels.Remove(panel);
			m_shownPanels.Add(panel);
			panel.SetActive(true);
		}

		public void RemovePanel(GameObject panel)
		{
			m_shownPanels.Remove(panel);
			panel.SetActive(false);
		}

		public void RemoveAllPanels()
		{
			foreach (GameObject panel in m_shownPanels.ToArray())
			{
				RemovePanel(panel);
			}
		}

		public void SwitchPanel(GameObject fromPanel, string toPanelName)
		{
			RemovePanel(fromPanel);
			AddPanel(toPanelName);
		}
	}
}
