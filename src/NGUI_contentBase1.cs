using UnityEngine;

/// <summary>
/// A paged grid: each child of this object is a page holding buttonsPerPage buttons cloned from
/// buttonTemplate. InitContent asks CreateButton to fill every button of every page; data index
/// = page * buttonsPerPage + button index.
/// </summary>
public class NGUI_contentBase1 : pvz_monobase
{
	public NGUI_windowBase fatherWindow;
	public GameObject buttonTemplate;
	public int buttonsPerPage = 8;

	public void InitContent()
	{
		for (int p = 0; p < transform.childCount; p++)
		{
			GameObject page = transform.GetChild(p).gameObject;
			for (int i = 0; i < buttonsPerPage; i++)
			{
				CreateButton(p * buttonsPerPage + i, page, i);
			}
			UIGrid grid = page.GetComponent<UIGrid>();
			if (grid != null)
			{
				grid.repositionNow = true;
			}
		}
	}

	/// <summary>
	/// Called once for each button cloned into a page.
	/// </summary>
	public virtual void initAllButton(GameObject each)
	{
		NGUI_buttonBase button = each.GetComponent<NGUI_buttonBase>();
		if (button != null)
		{
			button.fatherWindow = fatherWindow;
		}
	}

	/// <summary>
	/// Makes sure the page has button number buttonIndex, named after its data index so names stay
	/// unique across pages; overrides fill it for data item index.
	/// </summary>
	public virtual void CreateButton(int index, GameObject page, int buttonIndex)
	{
		while (page.transform.childCount <= buttonIndex)
		{
			GameObject each = NGUITools.AddChild(page, buttonTemplate);
			each.name = buttonTemplate.name + (index - buttonIndex + page.transform.childCount - 1);
			each.SetActive(true);
			initAllButton(each);
		}
	}
}
