/*
 * Base class for tab pages. SetTabData must run before selectIndex is used, because the property
 * reads and writes mTabData.window. The virtual lifecycle hooks are empty. The loaders prefix the
 * name with "view/" or "item/", so LoadViewAtModule("Bag", m) loads "view/Bag" from module m.
 */
using UnityEngine;

public class TabView : Script
{
	protected TabData mTabData;

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}
	
	protected virtual void OnDestroy()
	{
	}
	
	public void SetTabData(TabData data)
	{
		mTabData = data;
	}
	
	public int selectIndex
	{
		get { return mTabData.window.selectIndex; }
		set { mTabData.window.selectIndex = value; }
	}
	
	protected GameObject LoadViewAtModule(string name, string module)
	{
		return LoadPartAtModule(name, "view", module);
	}
	
	public GameObject LoadItemAtModule(string name, string module)
	{
		return LoadPartAtModule(name, "item", module);
	}
	
	protected GameObject LoadPartAtModule(string name, string part, string module)
	{
		return AssetManager.LoadAtModule(part + "/" + name, module);
	}
}
