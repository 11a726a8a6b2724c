/*
 * Chase state that uses KChaseBotState's behaviour unchanged.
 */
using UnityEngine;

public class KBeetleBotChase : KChaseBotState {

	public KBeetleBotChase() : base() {
	}
}
