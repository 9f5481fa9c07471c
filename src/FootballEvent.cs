/*
 * Runs the base event init, then resets the football racket.
 */
using UnityEngine;

public class FootballEvent : AthleticEvent {
	internal override void InitEvent(bool startChrono) {
		base.InitEvent(startChrono);
		FootballRacket.manager.Init();
	}
}
