namespace UISystem {
	/// <summary>
	/// The messages the game sends to its panels through <see cref="MessageCenter"/>.
	/// </summary>
	public enum MessageID {
		/// <summary>The thing to find, e.g. "3 x APPLE" (string).</summary>
		GameView_TextTing,
		/// <summary>The score text (string).</summary>
		GameView_TextScore,
		/// <summary>The multiplier text, e.g. "2x" (string).</summary>
		GameView_TextMultiplier,
		/// <summary>The seconds left on the clock (int).</summary>
		GameView_TextCountDown,
		/// <summary>The roulette's tip text (string).</summary>
		GachaView_Tips,
		/// <summary>The roulette's free-spin text (string).</summary>
		GachaView_FreeCount,
	}
}
