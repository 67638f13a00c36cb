using UnityEngine;

/// <summary>Observer of a model notification (Model.AddObserver).</summary>
public delegate void NotificationObserver(object data);

/// <summary>Completion or selection callback with one value; shadows System.EventHandler here.</summary>
public delegate void EventHandler(object data);

/// <summary>The main UI callback: an event name and its value.</summary>
public delegate void TypeEventHandler(string type, object data);

public delegate void VoidEventHandler();

/// <summary>Alert close callback; detail is the pressed button (Alert.YES or Alert.NO).</summary>
public delegate void CloseEventHandler(uint detail);

public delegate void ColliderEventHandler(Collider other);

/// <summary>Called by UpdateManager on each tick of a timer.</summary>
public delegate void TimerHandler();

/// <summary>Called by UpdateManager every frame with the frame time in seconds.</summary>
public delegate void UpdateHandler(float dt);
