using System.Collections.Generic;

namespace UISystem {
	/// <summary>
	/// Passes messages from the game to the panels registered for them.
	/// </summary>
	public static class MessageCenter {
		private static readonly Dictionary<MessageID, List<IMessage>> m_receivers = new Dictionary<MessageID, List<IMessage>>();

		#region [功能接口]
		/// <summary>
		/// Registers the receiver for the message (once; a second registration is ignored).
		/// </summary>
		public static void RegisterMessage(MessageID a_msgID, IMessage a_receiver) {
			List<IMessage> receivers;
			if (!m_receivers.TryGetValue(a_msgID, out receivers)) {
				receivers = new List<IMessage>();
				m_receivers[a_msgID] = receivers;
			}
			if (!receivers.Contains(a_receiver)) {
				receivers.Add(a_receiver);
			}
		}

		/// <summary>
		/// Removes the receiver from the message.
		/// </summary>
		public static void RemoveMessage(MessageID a_msgID, IMessage a_receiver) {
			List<IMessage> receivers;
			if (m_receivers.TryGetValue(a_msgID, out receivers)) {
				receivers.Remove(a_receiver);
			}
		}

		/// <summary>
		/// Calls MessageCallback(a_msgID, args) on each receiver registered for the message.
		/// </summary>
		public static void SendMessage(MessageID a_msgID, params object[] args) {
			List<IMessage> receivers;
			if (!m_receivers.TryGetValue(a_msgID, out receivers)) {
				return;
			}
			// A receiver may register or remove receivers while it handles the message.
			foreach (IMessage receiver in receivers.ToArray()) {
				receiver.MessageCallback(a_msgID, args);
			}
		}
		#endregion
	}
}
