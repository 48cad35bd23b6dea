/*
 * Builds an overlay menu at runtime: AddCommand clones the item prefab under the container, labels
 * it, and makes its click run the given action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Singleton("TestMenu", true)]
public class TestMenu : SingletonUICanvas<TestMenu>
{
	public GameObject menuItemPrefab;

	public GameObject menuContainer;

	private void Start()
	{
		base.canvas.renderMode = RenderMode.ScreenSpaceOverlay;
	}

	public void AddCommand(string command, Action action)
	{
		GameObject menuItem = UnityEngine.Object.Instantiate<GameObject>(this.menuItemPrefab);

		// Passing false keeps the prefab's local layout values relative to the container.
		menuItem.transform.SetParent(this.menuContainer.transform, false);

		menuItem.SetActive(true);

		menuItem.GetComponent<Text>().text = command;

		menuItem.GetComponent<Button>().onClick.AddListener(delegate()
		{
			action();
		});
	}
}
