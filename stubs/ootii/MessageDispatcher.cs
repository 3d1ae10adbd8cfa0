// Stand-in for the ootii Message Dispatcher (com.ootii.Messages): messages by type to their listeners.
using System.Collections.Generic;

namespace com.ootii.Messages {
	public interface IMessage {
		string Type { get; }
		object Data { get; }
	}

	public delegate void MessageHandler(IMessage message);

	public static class MessageDispatcher {
		class Message : IMessage {
			public string Type { get; set; }
			public object Data { get; set; }
		}

		static readonly Dictionary<string, MessageHandler> _listeners = new Dictionary<string, MessageHandler>();

		public static void AddListener(string messageType, MessageHandler handler) {
			MessageHandler h;
			_listeners.TryGetValue(messageType, out h);
			_listeners[messageType] = h + handler;
		}

		public static void RemoveListener(string messageType, MessageHandler handler) {
			MessageHandler h;
			if (_listeners.TryGetValue(messageType, out h)) _listeners[messageType] = h - handler;
		}

		public static void SendMessage(string messageType, object data) {
			MessageHandler h;
			if (_listeners.TryGetValue(messageType, out h) && h != null) h(new Message { Type = messageType, Data = data });
		}
	}
}
