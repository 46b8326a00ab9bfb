// Stand-in for Unity's UI: a Text and a Button whose onClick holds the actions to run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke() { listeners.ToList().ForEach(call => call()); }
		}
	}
}
