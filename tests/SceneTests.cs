// GameManager helpers, the BMX bike, boxing, the football racket,
// cameras, backgrounds and event variables, in the example's scenes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the world, then either enters an event through Enter or builds objects by hand
/// with Scenes, drives them with Host.Step and Host.SetTouches, and checks positions, components
/// and manager state. The timings in these tests count one Host.Step as 0.02 s, so ten frames are
/// 0.2 s.
/// </summary>
public class SceneTests
{
	/// <summary>From the Menu, a single-event session of that event, up to its scene being built.</summary>
	static void Enter(string eventName)
	{
		// The setup is fetched by event name and the session started with 0, then frames run until
		// AthleticEvent.manager exists, so callers can look up the event's objects right away.
		GameManager.manager.StartSingleEventSession(AthleticEventsSetup.manager.GetEventSetup(eventName), 0);
		Program.StepUntil(() => AthleticEvent.manager);
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// This compares the length of the difference, not each axis, so the tolerance bounds the
		// whole error; the message prints both vectors with one decimal.
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	static int Shown(string text)
	{
		// Counts SpriteTexts whose text matches exactly, wherever they are in the scene.
		return UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)).Count(t => ((SpriteText)t).Text == text);
	}

	[Fact]
	public void GameManager_MedalsHitMarksEffectsAndMessages()
	{
		World.Start();
		GameManager gm = GameManager.manager;
		string[] metals = { "BRONZE", "SILVER", "GOLD" };
		// Indexes 0, 1 and 2 give the bronze, silver and gold prefabs; 3 is past the end and gives
		// null for both kinds.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(metals[i] + "_MEDAL", gm.GetMedalPrefab(i).name);
			Assert.Equal(metals[i] + "_MEDAL_ICON", gm.GetMedalIconPrefab(i).name);
		}
		Assert.True(gm.GetMedalPrefab(3) == null && gm.GetMedalIconPrefab(3) == null);

		Vector3 p = new Vector3(1, 2, 3), n = Vector3.right, s = Vector3.one * 0.5f;
		// Each helper puts its clone at p, turns its forward along n and sets the scale s; the hit
		// marks also get a ScaleAndFadeOut with the given duration and remaining alpha.
		GameObject[] hits = { gm.InstantiateHit1(p, n, s, 0.5f, 0.3f), gm.InstantiateHit2(p, n, s, 0.5f, 0.3f), gm.InstantiateHit3(p, n, s, 0.5f, 0.3f) };
		GameObject[] fx = { gm.InstantiateActionFX1(p, n, s), gm.InstantiateSuccessFX1(p, n, s) };
		string[] names = { "HIT1", "HIT2", "HIT3", "ACTION_FX1", "SUCCESS_FX1" };
		GameObject[] all = hits.Concat(fx).ToArray();
		for (int i = 0; i < all.Length; i++)
		{
			Assert.Equal(names[i] + "(Clone)", all[i].name);
			Near(p, all[i].transform.position);
			Near(n, all[i].transform.forward);
			Near(s, all[i].transform.localScale);
		}
		foreach (GameObject h in hits)
		{
			Assert.Equal(0.5f, h.GetComponent<ScaleAndFadeOut>().duration);
			Assert.Equal(0.3f, h.GetComponent<ScaleAndFadeOut>().remainingAlpha);
		}

		// Both messages get a TextScaleFadeOut with duration 0.5 and target scale 3. At 0.02 s a
		// frame they still exist after 20 frames (0.4 s) and are destroyed by 30 (0.6 s).
		GameObject[] messages = { gm.DisplayBigRescalingMessage("GO", 0.5f, 3), gm.DisplaySmallRescalingMessage("go", 0.5f, 3) };
		foreach (GameObject m in messages)
		{
			Assert.Equal(0.5f, m.GetComponent<TextScaleFadeOut>().duration);
			Assert.Equal(3f, m.GetComponent<TextScaleFadeOut>().targetScaleCoef);
		}
		Assert.Equal("GO", messages[0].GetComponent<SpriteText>().Text);
		Assert.Equal("go", messages[1].GetComponent<SpriteText>().Text);
		Assert.True(messages[0].name.StartsWith("BIG_") && messages[1].name.StartsWith("SMALL_"));

		Host.Step(20);
		Assert.True(messages[0] != null && messages[1] != null);
		Host.Step(10);
		Assert.True(messages[0] == null && messages[1] == null);
		// The hit marks stay, grown to twice their scale and faded to the alpha they were given.
		foreach (GameObject h in hits)
		{
			// The fade component is gone once it has finished, while the object remains.
			Assert.True(h != null && h.GetComponent<ScaleAndFadeOut>() == null);
			Near(s * 2, h.transform.localScale);
			Assert.Equal(0.3f, h.GetComponent<PackedSprite>().Color.a, 3);
		}
	}

	[Fact]
	public void GameManager_FindChildAndLayerRecursive_LevelKeptBetweenLaunches()
	{
		World.Start();
		// This builds Root/A/B/Target before any direct Target exists, so the first search can
		// only find the deep one.
		Transform root = Scenes.Child("Root", null).transform;
		Transform deep = Scenes.Child("Target", Scenes.Child("B", Scenes.Child("A", root).transform).transform).transform;
		Assert.Same(deep, GameManager.FindChildRecursive(root, "Target"));
		// A direct child wins over a deeper one met first.
		Transform direct = Scenes.Child("Target", root).transform;
		Assert.Same(direct, GameManager.FindChildRecursive(root, "Target"));
		// A name that appears nowhere under root gives null.
		Assert.True(GameManager.FindChildRecursive(root, "None") == null);

		// The layer is set on root and on every descendant: Root, A, B and the two Targets make 5.
		GameManager.SetLayerRecursive(root, 8);
		Assert.Equal(5, root.GetComponentsInChildren<Transform>().Count(t => t.gameObject.layer == 8));

		// Level is written before the relaunch and read back after it.
		GameManager.manager.Level = 2;
		World.Relaunch();
		Assert.Equal(2, GameManager.manager.Level);
	}

	/// <summary>A slope going down to the right (y = -x/2) named Landscape, and a bike at pos.</summary>
	static BMXTinyWings Bike(Vector3 pos)
	{
		GameObject land = Scenes.Child("Landscape", null);
		// Two triangles span x from -20 to 20 and z from -5 to 5 with y = -x/2, a slope of about
		// -26.6 degrees that later tests compare the bike's nose against.
		land.AddComponent<MeshCollider>().sharedMesh = new Mesh
		{
			vertices = new[] { new Vector3(-20, 10, -5), new Vector3(-20, 10, 5), new Vector3(20, -10, -5), new Vector3(20, -10, 5) },
			triangles = new[] { 0, 1, 2, 1, 3, 2 },
		};
		// The bike gets a Rigidbody and a RageSpline on its own object, plus two PackedSprites
		// with the animations played by name, Pedale and Saut, four frames each; the jump sprite
		// starts inactive.
		GameObject go = Scenes.Child("Bike", null);
		go.transform.position = pos;
		go.AddComponent<Rigidbody>();
		go.AddComponent<RageSpline>();
		BMXTinyWings bike = go.AddComponent<BMXTinyWings>();
		bike.landscape = land;
		bike.speedMin = 5;
		bike.speedMax = 20;
		bike.spritePedal = Scenes.Add<PackedSprite>("Pedal", go.transform);
		bike.spritePedal.animations.Add(new UVAnimation { name = "Pedale", frameCount = 4 });
		bike.spriteJump = Scenes.Add<PackedSprite>("Jump", go.transform);
		bike.spriteJump.animations.Add(new UVAnimation { name = "Saut", frameCount = 4 });
		bike.spriteJump.gameObject.active = false;
		return bike;
	}

	static void Contact(Component to, Collider other)
	{
		// OnCollisionEnter is called directly through SendMessage with a contact naming the other
		// collider, so collisions happen without any physics step.
		to.SendMessage("OnCollisionEnter", new Collision(other, new ContactPoint { otherCollider = other }));
	}

	[Fact]
	public void BMXTinyWings_HoldingOnDownhillSpeedsUp_RockTurnsRedAndReloadsScene0()
	{
		World.Start();
		// The bike starts half a unit above the slope at x = 0. After a landscape contact, ten
		// frames of held touch on the downhill take its speed above 10.
		BMXTinyWings bike = Bike(new Vector3(0, 0.5f, 0));
		Host.Step();
		Contact(bike, bike.landscape.GetComponent<MeshCollider>());
		Host.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Stationary });
		Host.Step(10);
		Assert.True(bike.currSpeed > 10, "currSpeed " + bike.currSpeed);
		Host.SetTouches();

		// A collider named _Rock is hit twice, yet the fill turns red and refreshes only once, so
		// the second hit changes nothing. Between 95 and 105 frames later the bike is destroyed
		// and level 0, the Menu, is loaded.
		Collider rock = Scenes.Add<CapsuleCollider>("_Rock");
		Contact(bike, rock);
		Contact(bike, rock);
		RageSpline spline = bike.GetComponent<RageSpline>();
		Assert.Equal(new Color(1, 0.2f, 0.2f), spline.fillColor1);
		Assert.Equal(1, spline.refreshCount);
		Host.Step(95);
		Assert.True(bike != null);
		Host.Step(10);
		Assert.True(bike == null);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(World.Find<Menu>() != null);
	}

	[Fact]
	public void BMXTinyWings_InTheAirJumpsDivesAndNosesToTheSlope()
	{
		World.Start();
		Host.Step(150);
		// The bike starts at y = 30, far above the slope, with gravity off and moving right at 10.
		BMXTinyWings bike = Bike(new Vector3(0, 30, 0));
		bike.gravity = 0;
		bike.rigidbody.velocity = new Vector3(10, 0, 0);
		Host.Step();
		// More than 10 above the ground: the jump animation once, the pedals hidden until it has played.
		Assert.True(bike.spriteJump.gameObject.active && !bike.spritePedal.gameObject.active);
		Assert.Equal("Saut", bike.spriteJump.playingAnim.name);
		Assert.Equal("Pedale", bike.spritePedal.playingAnim.name);

		// One frame of touch in the air turns the velocity downward (y below -1.9) while keeping
		// its length at 10.
		Host.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Stationary });
		Host.Step();
		Host.SetTouches();
		Assert.Equal(10f, bike.rigidbody.velocity.magnitude, 3);
		Assert.True(bike.rigidbody.velocity.y < -1.9f, "velocity " + bike.rigidbody.velocity);

		Host.Step(14);
		// After 14 more frames the jump has played, so the jump sprite is hidden and the pedals
		// are shown again.
		Assert.True(!bike.spriteJump.gameObject.active && bike.spritePedal.gameObject.active);
		// Falling: the nose turns toward the slope below (-26.6 degrees).
		Host.Step(20);
		// A nose at -26.6 degrees reads as 333.4 in eulerAngles; the range up to 350 allows it to
		// still be turning.
		Assert.InRange(bike.transform.eulerAngles.z, 333.4f, 350f);
	}

	[Fact]
	public void Boxing_SwipesMoveGlovesOpponentStrikesOuchUnlessBlocked()
	{
		World.Start();
		Enter("Boxe");
		Host.Step(20);
		Boxer boxer = World.Find<Boxer>();
		BoxerOpponent opponent = World.Find<BoxerOpponent>();
		// A moving touch on the left of the screen with only a vertical delta: swipe(30) raises
		// the left glove to y = 1 and swipe(-30) brings it back to 0, while the right glove stays
		// at 0.
		Func<float, Touch> swipe = dy => new Touch { position = new Vector2(100, 500), deltaPosition = new Vector2(0, dy), phase = TouchPhase.Moved };

		Host.SetTouches(swipe(30));
		Host.Step();
		// A swipe down within 0.2 s of the move is ignored.
		Host.SetTouches(swipe(-30));
		Host.Step(5);
		Host.SetTouches();
		Host.Step(40);
		Assert.Equal(1f, boxer.gloveLeft.position.y, 2);
		Assert.Equal(0f, boxer.gloveRight.position.y, 2);
		Host.SetTouches(swipe(-30));
		Host.Step();
		Host.SetTouches();
		Host.Step(40);
		Assert.Equal(0f, boxer.gloveLeft.position.y, 2);

		// The gloves guard mid height at x = -1 and 1; the opponent strikes at x = -1 or 1 and
		// y = -3, 0 or 3: a mid-height strike is blocked, a high or low one lands ("ouch").
		bool blocked = false, landed = false;
		// At most six strikes are watched, and the loop stops early once both outcomes have been
		// seen. Each pass waits for a strike to start, checks it, then waits for it to end so the
		// next pass sees a new strike.
		for (int i = 0; i < 6 && !(blocked && landed); i++)
		{
			Program.StepUntil(() => opponent.isHitting);
			bool unguarded = Mathf.Abs(opponent.glove.position.y) > 2;
			Assert.Equal(1f, Mathf.Abs(opponent.glove.position.x), 0);
			Assert.Equal(unguarded, boxer.ouch.gameObject.active);
			blocked |= !unguarded;
			landed |= unguarded;
			Program.StepUntil(() => !opponent.isHitting);
		}
		Assert.True(blocked && landed);
	}

	[Fact]
	public void FootballRacket_FollowsFeetCountsJugglesFromAboveWithCooldown()
	{
		World.Start();
		Enter("Football");
		Host.Step(30);
		FootballRacket racket = FootballRacket.manager;
		GameObject.Find("FootLeft").transform.position = new Vector3(1, 0, 0);
		GameObject.Find("FootRight").transform.position = new Vector3(2, 0, 0);
		Host.Step();
		// With the feet at x = 1 and 2 the racket sits at their midpoint 1.5, at y = -0.125 and z
		// = -0.5, tilted 22.5 degrees and 2.625 long.
		Near(new Vector3(1.5f, -0.125f, -0.5f), racket.transform.position);
		Assert.Equal(22.5f, racket.transform.eulerAngles.z, 2);
		Assert.Equal(2.625f, racket.capsuleCollider.height, 3);

		Collider ball = GameObject.Find("Ball").collider;
		Assert.Equal(0.3f, FootballVariables.manager.minTimeBetweenTwoJuggles);
		// A contact counts one juggle, spawns HIT1 at the racket with remaining alpha 0, and
		// IMPACT2 is the last sound played.
		Contact(racket, ball);
		Assert.Equal(1, racket.score);
		GameObject hit = GameObject.Find("HIT1(Clone)");
		Near(racket.transform.position, hit.transform.position);
		Assert.Equal(0f, hit.GetComponent<ScaleAndFadeOut>().remainingAlpha);
		Assert.Equal("IMPACT2", AthleticEvent.manager.audio.played.Last().name);
		Host.Step(10);
		// This contact comes 0.2 s after the juggle, inside the 0.3 s cooldown, so it scores
		// nothing, yet the next check shows it restarts the wait.
		Contact(racket, ball);
		Host.Step(10);
		// 0.4 s after the juggle but 0.2 s after the ignored contact: still too soon.
		Contact(racket, ball);
		Assert.Equal(1, racket.score);
		Host.Step(20);
		// This contact comes 0.4 s after the last one, so it counts and the score becomes 2.
		Contact(racket, ball);
		Assert.Equal(2, racket.score);
		// With the ball below the racket at y = -3, a contact after the cooldown is refused, so
		// only juggles from above count.
		ball.transform.position = new Vector3(0, -3, -0.5f);
		Host.Step(20);
		Contact(racket, ball);
		Assert.Equal(2, racket.score);

		// The shown score goes back to 0 while the best score label keeps 2.
		racket.ResetScore();
		Assert.Equal("0", racket.sprTxtScore.Text);
		Assert.Equal("2", racket.sprTxtMaxScore.Text);

		// With no finger the ball passes through.
		Host.Step();
		Assert.True(racket.collider.isTrigger);
		// Any touch, here with the default phase, makes the racket solid for the ball on the next
		// frame.
		Host.SetTouches(new Touch { position = new Vector2(300, 300) });
		Host.Step();
		Assert.False(racket.collider.isTrigger);
	}

	[Fact]
	public void FootballRacket_BonusTimeOnceWhenBestScoreMeetsObjective()
	{
		World.Start();
		Enter("Football");
		Host.Step(30);
		FootballRacket racket = FootballRacket.manager;
		Collider ball = GameObject.Find("Ball").collider;
		// A contact every 16 frames (0.32 s, just over the cooldown) scores each time. BONUS TIME
		// shows from the tenth juggle, and the eleventh does not add a second one.
		for (int i = 1; i <= 11; i++)
		{
			Host.Step(16);
			Contact(racket, ball);
			Assert.Equal(i, racket.score);
			Assert.Equal(i >= 10 ? 1 : 0, Shown("BONUS TIME"));
		}
	}

	[Fact]
	public void Cameras_CloseUpJoinsParent_ImageEffectsRemoved_Waving()
	{
		World.Start();
		Transform rig = Scenes.Child("Rig", null).transform;
		MeshRenderer bckg = Scenes.Add<MeshRenderer>("Bckg");
		Material shared = bckg.sharedMaterial = new Material();
		// The close-up starts under Rig with no Head in the scene, so it stays there. Its renderer
		// gets a new material colored red, and the original shared material keeps white.
		CameraCloseUp close = Scenes.Add<CameraCloseUp>("CloseUp", rig);
		close.bckgRenderer = bckg;
		close.bckgColor = Color.red;
		close.parentName = "Head";
		close.localPos = new Vector3(0, 1, 2);
		GameObject closeGO = close.gameObject;
		Host.Step(3);
		Assert.Same(rig, closeGO.transform.parent);
		Assert.Equal(Color.red, bckg.sharedMaterial.color);
		Assert.Equal(Color.white, shared.color);
		// Once a Head appears, nested under Body, the close-up moves under it at localPos, giving
		// (5, 1, 2) for a head at (5, 0, 0), and removes its own component.
		Transform head = Scenes.Child("Head", Scenes.Child("Body", rig).transform).transform;
		head.position = new Vector3(5, 0, 0);
		Host.Step();
		Assert.Same(head, closeGO.transform.parent);
		Near(new Vector3(5, 1, 2), closeGO.transform.position);
		Assert.True(closeGO.GetComponent<CameraCloseUp>() == null);

		// One frame after the image-effect components are added they are removed, while the Camera
		// remains.
		GameObject fx = Scenes.Add<Camera>("Effects").gameObject;
		fx.AddComponent<AntialiasingAsPostEffect>();
		fx.AddComponent<CameraManageImageEffects>();
		Host.Step();
		Assert.True(fx.GetComponent<AntialiasingAsPostEffect>() == null && fx.GetComponent<CameraManageImageEffects>() == null);
		Assert.True(fx.GetComponent<Camera>() != null);

		CameraWaving waving = fx.AddComponent<CameraWaving>();
		waving.minSize = 2;
		waving.maxSize = 6;
		waving.speed = 1;
		// One cycle (2π s): from min to max, half the time on each side of the middle.
		float min = 10, max = 0, sum = 0;
		// 314 frames at 0.02 s are 6.28 s, so min, max and mean cover a whole cycle; a mean of 4
		// shows the size is symmetric around (2 + 6) / 2.
		for (int i = 0; i < 314; i++)
		{
			Host.Step();
			min = Mathf.Min(min, fx.camera.orthographicSize);
			max = Mathf.Max(max, fx.camera.orthographicSize);
			sum += fx.camera.orthographicSize;
		}
		Assert.InRange(min, 2f, 2.01f);
		Assert.InRange(max, 5.99f, 6f);
		Assert.Equal(4f, sum / 314, 1);
	}

	[Fact]
	public void CameraFollowsTarget_FollowsXAndSwitchLaneReachesTheOtherSide()
	{
		World.Start();
		Enter("BMX");
		Host.Step(2);
		Camera cam = Camera.main;
		// Once the rider is at x = 20, 100 frames let the camera settle at x = 20, 2 above and at
		// z = -10. Each SwitchLane message sends it to the opposite z, +10 and then back to -10.
		World.Find<BMXRider>().transform.position = new Vector3(20, 0, 0);
		Host.Step(100);
		Near(new Vector3(20, 2, -10), cam.transform.position);
		cam.SendMessage("SwitchLane");
		Host.Step(100);
		Near(new Vector3(20, 2, 10), cam.transform.position);
		cam.SendMessage("SwitchLane");
		Host.Step(100);
		Near(new Vector3(20, 2, -10), cam.transform.position);
	}

	[Fact]
	public void CameraStartAnimation_HidesCamerasFliesInGivesMasksBack()
	{
		World.Start();
		Enter("Boxe");
		Camera main = Camera.main;
		// Masks 6 and 3 are set before the first frame. The start animation zeroes both, is near
		// (0, 6, -20) by frame 26, then destroys itself and gives each camera its own mask back.
		main.cullingMask = 6;
		Camera sub = Scenes.Add<Camera>("Sub", main.transform);
		sub.cullingMask = 3;
		CameraStartAnimation fly = AthleticEvent.manager.cameraStartAnimation;
		Host.Step();
		Assert.True(main.cullingMask == 0 && sub.cullingMask == 0);
		Host.Step(25);
		Near(new Vector3(0, 6, -20), fly.transform.position, 0.5f);
		Assert.Equal(0, main.cullingMask);
		Host.Step(30);
		Assert.True(fly == null);
		Assert.Equal(6, main.cullingMask);
		Assert.Equal(3, sub.cullingMask);
	}

	[Fact]
	public void Backgrounds_ScrollByCameraMoveAndTurn_OffsetByHorizontalMove()
	{
		World.Start();
		Enter("Football");
		Host.Step(2);
		BackgroundManager bm = World.Find<BackgroundManager>();
		Transform cam = bm.movingCamera.transform;
		Material prefabMat = MediaManager.manager.GetMedia("BACKGROUND").transform.Find("quad").GetComponent<MeshRenderer>().sharedMaterial;
		Material mat = World.Find<MeshRenderer>("quad").sharedMaterial;
		// The scene quad uses its own material instance rather than the prefab's shared one, so
		// scrolling leaves the prefab's offset at zero.
		Assert.NotSame(prefabMat, mat);
		for (int i = 0; i < 10; i++)
		{
			cam.position += new Vector3(0.1f, 0, 0);
			Host.Step();
		}
		// 5 units/s * 0.01, eased by 0.08, ten frames.
		Assert.Equal(0.04f, mat.mainTextureOffset.x, 4);
		Assert.Equal(Vector2.zero, prefabMat.mainTextureOffset);

		// A turn from 359 to 1 is +2 degrees: 100 degrees/s * 0.001, eased by 0.08.
		bm.angularCameraMvtY = true;
		bm.bckgCycleAngularSpeed = new Vector2(0.001f, 0);
		cam.rotation = Quaternion.Euler(0, 359, 0);
		Host.Step();
		float before = mat.mainTextureOffset.x;
		cam.rotation = Quaternion.Euler(0, 1, 0);
		Host.Step();
		Assert.Equal(before + 0.008f, mat.mainTextureOffset.x, 4);

		// The strip's first step only records where it starts; after that it moves +1 on x and
		// then -2, with speedCoef 0.5 and a starting offset of (0, 0.3).
		BackgroundMaterialOffsetMove strip = Scenes.Add<BackgroundMaterialOffsetMove>("Strip");
		strip.speedCoef = 0.5f;
		strip.material = new Material { mainTextureOffset = new Vector2(0, 0.3f) };
		Host.Step();
		strip.transform.position = new Vector3(1, 0, 0);
		Host.Step();
		strip.transform.position = new Vector3(-1, 0, 0);
		Host.Step();
		Assert.Equal(new Vector2(1.5f, 0), strip.material.mainTextureOffset);
	}

	[Fact]
	public void EventVariables_DefaultCopiedAndApplied_SavedSetupLoadsBack()
	{
		World.Start();
		Enter("BMX");
		string file = Path.Combine(World.data, "BMX_Setup_1.xml");
		// Entering BMX writes the BMXVariables resource text unchanged to BMX_Setup_1.xml in the
		// data folder and applies its values.
		Assert.Equal(((TextAsset)Resources.Load("BMXVariables")).text, File.ReadAllText(file));
		Assert.Equal(100f, BMXVariables.manager.distanceToRide);
		Assert.Equal(2f, BMXVariables.manager.timeBonus);

		// After the saved file is edited to 250 and the world relaunched, the next entry reads the
		// file and not the resource.
		File.WriteAllText(file, File.ReadAllText(file).Replace("value=\"100\"", "value=\"250\""));
		World.Relaunch();
		Enter("BMX");
		Assert.Equal(250f, BMXVariables.manager.distanceToRide);
	}

	[Fact]
	public void EventVariables_DotDecimalsLoadUnderADecimalCommaCulture()
	{
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// fr-FR writes decimals with a comma, yet the setup's 0.5 must still load as 0.5. The
		// previous culture is restored in finally so other tests keep theirs.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
		try
		{
			World.Start();
			Enter("BMX");
			Assert.Equal(0.5f, BMXVariables.manager.bikerRelStartSpeed);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}
}
