/*
 * A window whose OnDestroy forwards by name through CallMethod.
 */
using UnityEngine;

public class TaskController : Window {

    public TaskController() 
	{
	
	}

    private void OnDestroy()
    {
        base.CallMethod("OnDestroy",null);
    }
}
