// Stand-in for the FelloPush push-notification plug-in: no device to notify, so the local
// notifications scheduled and cancelled are recorded (and logged).
using System;
using System.Collections.Generic;
using UnityEngine;

public class FelloPush : MonoBehaviour
{
	public bool notificationsEnabled = true;
	// By label: the message and when it is due.
	public Dictionary<string, KeyValuePair<string, DateTime>> scheduled = new Dictionary<string, KeyValuePair<string, DateTime>>();
	public List<string> cancelled = new List<string>();

	public void SetNotificationsEnabled(bool enabled) { notificationsEnabled = enabled; }
	public void ScheduleLocalNotification(string message, DateTime date, string label)
	{
		scheduled[label] = new KeyValuePair<string, DateTime>(message, date);
		Debug.Log("FelloPush: " + label + " at " + date.ToString("u") + ": " + message);
	}

	public void CancelLocalNotification(string label)
	{
		Debug.Log("FelloPush: " + label + " cancelled");
		scheduled.Remove(label);
		cancelled.Add(label);
	}
}
