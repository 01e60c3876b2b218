namespace UISystem {
	/// <summary>
	/// A receiver of <see cref="MessageCenter"/> messages.
	/// </summary>
	public interface IMessage {
		/// <summary>
		/// Called for each message the receiver is registered for; a_msgID is the <see cref="MessageID"/>.
		/// </summary>
		void MessageCallback(object a_msgID, params object[] args);
	}
}
