// Stand-in for Area730's notifications plug-in (the phone's local notifications): it keeps the
// scheduled notifications in a list that can be read and logs each with its due time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications {

	public class Notification {
		public int id;
		public string title, text, ticker, largeIcon, sound;
		public DateTime due;
	}

	public class NotificationBuilder {
		Notification notification = new Notification();

		public NotificationBuilder(int id, string title, string text) {
			notification.id = id;
			notification.title = title;
			notification.text = text;
		}

		public NotificationBuilder setDelay(TimeSpan delay) { notification.due = DateTime.Now + delay; return this; }
		public NotificationBuilder setTicker(string ticker) { notification.ticker = ticker; return this; }
		public NotificationBuilder setLargeIcon(string icon) { notification.largeIcon = icon; return this; }
		public NotificationBuilder setSound(string sound) { notification.sound = sound; return this; }
		public Notification build() { return notification; }
	}

	public static class AndroidNotifications {
		public static List<Notification> scheduled = new List<Notification>();

		public static void scheduleNotification(Notification notification) {
			scheduled.Add(notification);
			Debug.Log("Notifications | #" + notification.id + " due " + notification.due + ": " + notification.text);
		}

		public static void cancelAll() { scheduled.Clear(); }
	}
}
