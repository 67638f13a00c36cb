/*
 * Holds named string-to-string tables in memory. AddScript stores a table, or merges new keys into
 * an existing one. RemoveScript drops a table. GetScript returns the stored table itself, or logs
 * a warning and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptModel : Model {

	/// <summary>
	/// Outer key is the table name. Inner dictionaries are the objects callers passed in, not
	/// copies.
	/// </summary>
	private Dictionary<string , Dictionary<string,string>> mScriptData ;
	
	public ScriptModel ()
	{
		mScriptData = new Dictionary<string, Dictionary<string,string>>();
	}
	
	/// <summary>
	/// A new name stores the caller's dictionary directly. For a known name, only missing keys are
	/// added and existing values win.
	/// </summary>
	public void AddScript(string name , Dictionary<string,string> data)
	{
		if(!mScriptData.ContainsKey(name)) {			
			mScriptData.Add(name,data);
		} else {
			// Merging writes into the dictionary first registered under this name, so that caller
			// sees the added keys.
			foreach( KeyValuePair<string,string> item in data ) {
				if(!mScriptData[name].ContainsKey(item.Key)) {
					mScriptData[name].Add(item.Key,item.Value);
				}		
			}		
		}
	}
	
	/// <summary>
	/// Removing an unknown name does nothing.
	/// </summary>
	public void RemoveScript(string name) {
		if(mScriptData.ContainsKey(name)) {
			mScriptData.Remove(name);
		}		
	}
	
	/// <summary>
	/// Callers get the live dictionary, so edits to it change the stored table.
	/// </summary>
	public Dictionary<string,string> GetScript(string name) {
		if(mScriptData.ContainsKey(name)) {
			return mScriptData[name];
		} else {
			// A missing name logs a warning and falls through to return null.
			Logger.Log("Warning:"+name+".cs is not found!");
		}
		return null;
	}
}
