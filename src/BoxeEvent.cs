using UnityEngine;

public class BoxeEvent : AthleticEvent {
	/// <summary>
	/// Forces startChrono to false for the base whatever the caller passes.
	/// </summary>
	internal override void InitEvent(bool startChrono) {
		base.InitEvent(false);
	}

	/// <summary>
	/// Ignores the media-ready notification.
	/// </summary>
	public override void MediaManagerIsReady() {
	}
}
