// Stand-in for the FelloPush push-notification plug-in: declarations of what NetManager calls.
using System;
using UnityEngine;

public class FelloPush : MonoBehaviour
{
	public void SetNotificationsEnabled(bool enabled) { }
	public void ScheduleLocalNotification(string message, DateTime date, string label) { }
	public void CancelLocalNotification(string label) { }
}
