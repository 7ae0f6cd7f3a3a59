/*
 * Checks the gameplay world through its components. Most tests build the gameplay scene with
 * GamePlay, wire extra objects by hand with Make, Prefab and Child, drive input and time through
 * Input and PlayerLoop, then compare poses, colours, flags and volumes. Jobs tests follow a whole
 * feature; Rules tests pin edge cases and limits. Near compares vectors within a tolerance, Prefab
 * parks templates under an inactive holder, and Hint hides a TutorialCheck so that showing it
 * opens a tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The world around the player: camera, movement, map, settings, tutorials, UI effects, sound and
/// the helpers that outlive scenes or leave with the view.
/// </summary>
public class WorldTests : GameTest
{
	//MARK: Jobs

	[Fact]
	public void TheIntroCameraAimsAtThePlayerSettlesBehindHimAndADragTurnsItUntilLetGo()
	{
		GameController game = GamePlay();
		// Play starts the intro; input stays locked until the camera settles, somewhere between
		// one and seven seconds later.
		game.uiController.playButton.onClick.Invoke();
		Transform camera = Camera.main.transform;
		PlayerLoop.Run(1f);
		// After one second, the camera's forward must point from the camera to its look-at target.
		Near((camera.GetComponent<CameraLookAt>().target.position - camera.position).normalized, camera.forward);
		Assert.False(game.CanInteract);
		PlayerLoop.Run(6f);
		Assert.True(game.CanInteract);
		Near(new Vector3(0f, 4f, -8f), camera.localPosition);
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 0.5f);
		PlayerLoop.Step();
		// Holding the button with Mouse X at 0.5 turns the camera 10 degrees in one step.
		Assert.Equal(10f, camera.localEulerAngles.y, 2);
		Input.SetMouseButton(0, false);
		PlayerLoop.Run(4f);
		// Once released, the camera drifts back behind the player within four seconds, hence the
		// looser tolerance.
		Near(new Vector3(0f, 4f, -8f), camera.localPosition, 0.06f);
		KTCamera rig = camera.GetComponent<KTCamera>();
		rig.SwitchCamera();
		PlayerLoop.Run(3f);
		// After switching to the top view, a press and release with no mouse movement must still
		// leave the camera on the top pose, not the rear one.
		Input.SetMouseButton(0, true);
		PlayerLoop.Step();
		Input.SetMouseButton(0, false);
		PlayerLoop.Run(4f);
		Near(rig.topTargetPos, camera.localPosition, 0.06f);
	}

	[Fact]
	public void TheJoystickWalksThePlayerTheWayHisCameraLooks()
	{
		GameController game = GamePlay();
		Transform player = game.player.transform;
		// Worked example: facing +x (yaw 90), full Vertical input for one second ends near (5, 0,
		// 0), about 5 units per second along the facing, with the heading unchanged.
		player.eulerAngles = new Vector3(0f, 90f, 0f);
		Input.SetAxis("Vertical", 1f);
		PlayerLoop.Run(1f);
		Near(new Vector3(5f, 0f, 0f), player.position, 0.1f);
		Assert.Equal(90f, player.eulerAngles.y, 1);
	}

	[Fact]
	public void TheMapShowsAnIconPerMarkerAndThePlayerArrowEachTimeItOpens()
	{
		GameController game = GamePlay();
		// Worked example: the map camera looks straight down from y 100 with orthographicSize 50,
		// so 100 world units span the 900-pixel panel height, 9 pixels per unit. The player at x
		// 10, z 5 lands at (90, 45).
		game.player.transform.position = new Vector3(10f, 0f, 5f);
		game.player.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		GameObject panel = new GameObject("Map", typeof(RectTransform));
		panel.SetActive(false);
		((RectTransform)panel.transform).sizeDelta = new Vector2(1600f, 900f);
		FullScreenMap map = panel.AddComponent<FullScreenMap>();
		map.iconsParent = panel.transform;
		map.fullScreenMapCamera = Make<Camera>("MapCamera");
		map.fullScreenMapCamera.orthographic = true;
		map.fullScreenMapCamera.orthographicSize = 50f;
		map.fullScreenMapCamera.transform.position = new Vector3(0f, 100f, 0f);
		map.fullScreenMapCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
		map.playerIconRect = (RectTransform)new GameObject("Arrow", typeof(RectTransform)).transform;
		map.playerIconRect.SetParent(panel.transform);
		map.buttonItemPrefab = Prefab(new GameObject("Icon", typeof(RectTransform), typeof(Image)).AddComponent<bl_IconItem>());
		map.buttonItemPrefab.InfoText = Make<Text>();
		// Counted before the panel opens; one icon per marker is expected, not one per opening.
		int markers = Object.FindObjectsOfType<bl_MiniMapItem>().Length;

		// Opening, closing and reopening checks that a second enable does not add a second set of
		// icons.
		panel.SetActive(true);
		panel.SetActive(false);
		panel.SetActive(true);
		PlayerLoop.Step();
		bl_IconItem[] icons = panel.GetComponentsInChildren<bl_IconItem>();
		Assert.Equal(markers, icons.Length);
		RectTransform guard = (RectTransform)Array.Find(icons, i => i.GetComponent<Image>().sprite.name == "Guard 1").transform;
		Near(new Vector3(-27f, 72f, 0f), guard.anchoredPosition);
		Near(new Vector3(12.5f, 12.5f, 0f), guard.sizeDelta);
		Near(new Vector3(90f, 45f, 0f), map.playerIconRect.anchoredPosition);
		// A yaw of 90 degrees shows as a z rotation of 270, so the arrow turns clockwise on
		// screen.
		Assert.Equal(270f, map.playerIconRect.eulerAngles.z, 2);
	}

	[Fact]
	public void SettingsSaveTheQualityAndTheNameAndALevelButtonShowsItsLock()
	{
		QualityButton quality = Make<QualityButton>();
		quality.lowToggle = Make<Toggle>();
		quality.mediumToggle = Make<Toggle>();
		quality.highToggle = Make<Toggle>();
		quality.highToggle.isOn = true;
		// A menu without a GameController saves and shows the level too.
		quality.MediumPressed();
		Assert.Equal(Constants.Quality.kQualityMedium, Controller.GetQuality());
		Assert.True(quality.mediumToggle.isOn);
		GameController game = GamePlay();
		game.soundManager.buttonClickClip = new AudioClip("Click", 0.2f);
		Button low = Make<Button>("Low");
		// The change is routed through a button listener, so the click sound plays too; the clip
		// set above is what makes the sound manager's AudioSource report playing.
		low.onClick.AddListener(quality.LowPressed);
		low.onClick.Invoke();
		Assert.Equal(Constants.Quality.kQualityLow, Controller.GetQuality());
		Assert.Equal(new[] { true, false, false }, new[] { quality.lowToggle.isOn, quality.mediumToggle.isOn, quality.highToggle.isOn });
		// The saved low choice is also applied to the engine's quality level.
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.True(game.soundManager.GetComponent<AudioSource>().isPlaying);

		Avatar avatar = MakeAvatar(true);
		avatar.SetItems(new Sprite("Cub"), "PlayerName");
		// The edited name is saved, so a second Avatar set up with the same key reads Rex back.
		avatar.OnEndEditName("Rex");
		Avatar profile = MakeAvatar(true);
		profile.SetItems(new Sprite("Cub"), "PlayerName");
		Assert.Equal("Rex", profile.inputField.text);

		LevelButton level = Make<LevelButton>();
		level.numberLabel = Make<Text>();
		level.lockSprite = Make<Image>();
		// With these arguments, the button labels itself 3 and shows its lock.
		level.Init(3, false, 2);
		Assert.Equal("3", level.numberLabel.text);
		Assert.True(level.lockSprite.gameObject.activeSelf);
	}

	[Fact]
	public void ATutorialShowsOncePausingTheGameUntilOK()
	{
		TutorialController tutorials = GamePlay().tutorialController;
		tutorials.tutorials = new[] { new TutorialData { key = "Attack", value = "Tap to bite!" }, new TutorialData { key = "Eat", value = "Tap to eat!" } };
		tutorials.tutorialParent = new GameObject("Tutorials").transform;
		TutorialView prefab = Prefab(new GameObject("View", typeof(RectTransform)).AddComponent<TutorialView>());
		prefab.tutorialText = Child<Text>(prefab);
		prefab.buttonText = Child<Text>(prefab);
		prefab.button = Child<Button>(prefab);
		tutorials.tutorialViewPrefab = prefab;
		// The hint starts hidden; activating it is what opens the tutorial view.
		GameObject hint = Hint("Attack");
		hint.SetActive(true);
		TutorialView view = tutorials.tutorialParent.GetComponentInChildren<TutorialView>();
		Assert.Equal("Tap to bite!", view.tutorialText.text);
		Assert.Equal("OK", view.buttonText.text);
		Assert.Equal(0f, Time.timeScale);
		view.button.onClick.Invoke();
		// The step lets the closed view's removal finish before the time scale and the children
		// are checked.
		PlayerLoop.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(tutorials.tutorialParent.GetComponentInChildren<TutorialView>());
		// Hiding and showing the same key again must not open a second view, because each tutorial
		// shows once.
		hint.SetActive(false);
		hint.SetActive(true);
		Assert.Null(tutorials.tutorialParent.GetComponentInChildren<TutorialView>());

		// A returning player's game waits paused until Play, OK or not.
		Time.timeScale = 0f;
		// With time already stopped, OK leaves it at zero instead of forcing it back to 1.
		Hint("Eat").SetActive(true);
		tutorials.tutorialParent.GetComponentInChildren<TutorialView>().button.onClick.Invoke();
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void UiEffectsFadeAFlashPulseAnIconGreyAButtonAndFogACaveWhileThePlayerIsIn()
	{
		Image flash = Make<Image>("Flash");
		FadeInFadeOut fade = flash.gameObject.AddComponent<FadeInFadeOut>();
		bool opaque = false;
		// Records whether alpha is exactly 1 at the moment the completion callback fires.
		fade.OnFadeInComplete = () => opaque = flash.color.a == 1f;
		fade.FadeIn();
		// FadeIn starts from fully transparent.
		Assert.Equal(0f, flash.color.a);
		PlayerLoop.Run(0.6f);
		Assert.True(opaque && flash.gameObject.activeSelf);
		// Without further calls, the flash fades back to zero and deactivates itself by about 2.1
		// seconds.
		PlayerLoop.Run(1.5f);
		Assert.Equal(0f, flash.color.a);
		Assert.False(flash.gameObject.activeSelf);

		ScaleInOut pulse = Make<ScaleInOut>("Pulse");
		PlayerLoop.Run(0.22f);
		// Within 0.22 seconds the pulse has grown past 5 percent.
		Assert.True(pulse.transform.localScale.x > 1.05f);
		// Disabling the component must freeze the scale where it is, not reset it.
		pulse.enabled = false;
		Vector3 held = pulse.transform.localScale;
		PlayerLoop.Step();
		Near(held, pulse.transform.localScale);

		EnableDisableButton button = Make<EnableDisableButton>();
		button.images = new[] { Make<Image>() };
		button.text = Make<Text>();
		button.button = Make<Button>();
		button.disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		Color normal = button.text.color;
		// The text colour read before Init is the one Enable(true) must bring back, while the
		// images return to white.
		button.Init();
		button.Enable(false);
		Assert.True(button.images[0].color == button.disabledColor && !button.button.interactable);
		button.Enable(true);
		Assert.True(button.images[0].color == new Color(1f, 1f, 1f, 1f) && button.text.color == normal && button.button.interactable);

		// A gameplay scene supplies the player whose touches of the mouth collider switch the fog.
		GamePlay();
		CaveArea cave = Make<CaveArea>();
		cave.innerFogEffects = new[] { new GameObject("Fog") };
		BoxCollider mouth = new GameObject("Mouth").AddComponent<BoxCollider>();
		mouth.transform.SetParent(cave.transform);
		// After the first step, the fog stays off until the player enters.
		PlayerLoop.Step();
		Assert.False(cave.innerFogEffects[0].activeSelf);
		PlayerTouches(mouth);
		Assert.True(cave.innerFogEffects[0].activeSelf);
		PlayerTouches(mouth, "OnTriggerExit");
		Assert.False(cave.innerFogEffects[0].activeSelf);
	}

	[Fact]
	public void TheVolumeSettingIsSavedAndFollowedBySoundsInPlayAndAHitSoundsOnlyForThePlayer()
	{
		Scenes.BuildGamePlay();
		// The first guard of the first ChestPlacer serves as an enemy whose AudioSource must
		// follow the volume.
		Enemy guard = Object.FindObjectsOfType<ChestPlacer>()[0].enemies[0];
		guard.attackClip = new AudioClip("Growl", 1f);
		Bonfire fire = Make<Bonfire>("Bonfire");
		fire.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		fire.fireObj = new GameObject("Fire");
		fire.bonFireStartClip = new AudioClip("Whoosh", 0.5f);
		fire.bonFireLoopClip = new AudioClip("Crackle", 2f);
		PlayerLoop.Run(0.3f);
		GameController game = GameController.SharedController();
		// The player's trigger message lights the bonfire; 0.6 seconds is long enough for the
		// 0.5-second start clip to end, and the loop must be playing.
		game.player.gameObject.SendMessage("OnTriggerEnter", fire.GetComponent<Collider>());
		PlayerLoop.Run(0.6f);

		// One call both saves the value and updates sources that already exist, here the fire loop
		// and the guard.
		game.soundManager.ChangeSFXVolume(0.25f);
		Assert.Equal(0.25f, Controller.GetSFXValue());
		AudioSource loop = Array.Find(fire.GetComponents<AudioSource>(), s => s.clip == fire.bonFireLoopClip);
		Assert.True(loop.isPlaying && loop.volume == 0.25f);
		Assert.Equal(0.25f, guard.GetComponent<AudioSource>().volume);

		AudioSource rock = Make<AudioSource>("Rock");
		rock.clip = new AudioClip("Thud", 1f);
		rock.gameObject.AddComponent<PlaySoundOnHit>();
		// A collision with anything but the player stays silent.
		rock.gameObject.SendMessage("OnCollisionEnter", new Collision(guard.gameObject));
		Assert.False(rock.isPlaying);
		rock.gameObject.SendMessage("OnCollisionEnter", new Collision(game.player.gameObject));
		Assert.True(rock.isPlaying);
	}

	[Fact]
	public void AdCallbacksOutliveSceneLoadsAndAFragmentGoesOnceOutOfView()
	{
		AdHelper ads = Make<AdHelper>("AdCallbacks");
		BreakableFragment fragment = Make<BreakableFragment>("Shard");
		PlayerLoop.Step();
		// After its first frame, the AdHelper's object name is registered as the callback target.
		Assert.Equal("AdCallbacks", AdManager.CallbackObjectName);
		fragment.gameObject.SendMessage("OnBecameInvisible");
		PlayerLoop.Step();
		// Unity's overloaded == reports a destroyed object as null while the C# reference remains,
		// so Assert.Null would not pass here.
		Assert.True(fragment == null);
		SceneManager.LoadScene("GamePlayScene");
		PlayerLoop.Step();
		// The helper survives another scene's load.
		Assert.True(ads != null);
		Assert.Equal("AdCallbacks", AdManager.CallbackObjectName);
		ads.gameObject.SetActive(false);
		// Deactivating the helper unregisters its name.
		Assert.Null(AdManager.CallbackObjectName);
	}

	//MARK: Rules

	[Fact]
	public void KTPlayerPrefsSavesHashDollarValueAndReadsZeroForMissingOrBrokenValues()
	{
		// The stored key is the name's hash code followed by the name; the stored text is a hash
		// part, a dollar sign and the value.
		string key = "Currency".GetHashCode() + "Currency";
		KTPlayerPrefs.SetInt("Currency", -42);
		Assert.Equal("-42$-42", PlayerPrefs.GetString(key));
		Assert.Equal(-42, KTPlayerPrefs.GetInt("Currency"));
		Assert.Equal(0, KTPlayerPrefs.GetInt("Gems"));
		// Text without the dollar separator, or with a value part that is not a number, reads as 0
		// instead of throwing.
		PlayerPrefs.SetString(key, "42");
		Assert.Equal(0, KTPlayerPrefs.GetInt("Currency"));
		PlayerPrefs.SetString(key, "42$lots");
		Assert.Equal(0, KTPlayerPrefs.GetInt("Currency"));
	}

	[Fact]
	public void TheCameraSwitchIsIgnoredWhileStartingOrMidTransitionAndDragsBeforePlay()
	{
		GameController game = GamePlay();
		Transform camera = Camera.main.transform;
		KTCamera rig = camera.GetComponent<KTCamera>();
		// A switch during the start-up move is ignored: after seven seconds the camera is still on
		// its rear pose.
		rig.SwitchCamera();
		PlayerLoop.Run(7f);
		Near(rig.targetPos, camera.localPosition);
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 0.5f);
		PlayerLoop.Step();
		// Before Play, a drag leaves the yaw at zero.
		Assert.Equal(0f, camera.localEulerAngles.y, 2);
		Input.SetMouseButton(0, false);

		rig.SwitchCamera();
		// A second switch half a second into the transition is ignored, so the camera still ends
		// on the top pose instead of swinging back.
		PlayerLoop.Run(0.5f);
		rig.SwitchCamera();
		PlayerLoop.Run(3f);
		Near(rig.topTargetPos, camera.localPosition);
		rig.SwitchCamera();
		PlayerLoop.Run(3f);
		Near(rig.targetPos, camera.localPosition);
	}

	[Fact]
	public void OnAPhoneOneFingerTurnsTheCameraAndTwoFingersZoomWithinLimits()
	{
		GameController game = GamePlay();
		game.uiController.playButton.onClick.Invoke();
		PlayerLoop.Run(7f);
		// Android makes the camera take its touch input path.
		Application.platform = RuntimePlatform.Android;
		Camera camera = Camera.main;
		PinchZoom pinch = camera.gameObject.AddComponent<PinchZoom>();
		pinch.minFieldOfView = 30f;
		pinch.maxFieldOfView = 70f;
		Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(5f, 0f) });
		PlayerLoop.Step();
		// One finger moving 5 pixels right turns the camera to yaw 350, 10 degrees the other way.
		Assert.Equal(350f, camera.transform.localEulerAngles.y, 2);
		// Worked example: the second touch sits at the origin, so the finger distance is the first
		// touch's x and its previous x is position minus delta. 140 to 100 is 40 closer and pushes
		// the field of view up to the 70 limit. 50 to 100 is 50 wider: 70 − 50 × 0.5 = 45. 10 to
		// 100 is 90 wider: 45 − 45 = 0, clamped to 30.
		Input.SetTouches(new Touch { position = new Vector2(100f, 0f), deltaPosition = new Vector2(-40f, 0f) }, new Touch());
		PlayerLoop.Step();
		Assert.Equal(70f, camera.fieldOfView);
		Input.SetTouches(new Touch { position = new Vector2(100f, 0f), deltaPosition = new Vector2(50f, 0f) }, new Touch());
		PlayerLoop.Step();
		Assert.Equal(45f, camera.fieldOfView);
		Input.SetTouches(new Touch { position = new Vector2(100f, 0f), deltaPosition = new Vector2(90f, 0f) }, new Touch());
		PlayerLoop.Step();
		Assert.Equal(30f, camera.fieldOfView);
	}

	[Fact]
	public void AnIntroCameraMoveGlidesToItsPoseThenHandsOverToSmoothFollow()
	{
		// CameraMove must reach targetPos and targetAngles and enable SmoothFollow between 0.5 and
		// 1.1 seconds in.
		CameraMove move = Make<CameraMove>("IntroCamera");
		SmoothFollow follow = move.gameObject.AddComponent<SmoothFollow>();
		follow.enabled = false;
		move.targetPos = new Vector3(0f, 3f, -6f);
		move.targetAngles = new Vector3(20f, 0f, 0f);
		PlayerLoop.Run(0.5f);
		Assert.False(follow.enabled);
		PlayerLoop.Run(0.6f);
		Assert.True(follow.enabled);
		Near(move.targetPos, move.transform.localPosition);
		Assert.Equal(20f, move.transform.localEulerAngles.x, 2);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, 350f)]
	[InlineData(RuntimePlatform.IPhonePlayer, 335f)]
	public void AfterDeathTheCameraCirclesThePlayerFasterOnPhones(RuntimePlatform platform, float yaw)
	{
		GameController game = GamePlay();
		PlayerLoop.Run(7f);
		Application.platform = platform;
		// Damage equal to maxHealth kills the player; input locks and the camera starts circling.
		game.ApplyPlayerDamage(game.player.maxHealth);
		PlayerLoop.Run(0.2f);
		Assert.False(game.CanInteract);
		// In the same 0.2 seconds, the phone camera ends 25 degrees short of 360 and the desktop
		// one 10.
		Assert.Equal(yaw, Camera.main.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void ARigidbodyPlayerMovesByVelocityKeepingItsFallAndOneWithNoBodyStaysOff()
	{
		// Camera.main returns the camera tagged MainCamera, which gives the movement its
		// directions.
		Make<Camera>().tag = "MainCamera";
		Rigidbody body = Make<Rigidbody>("Rider");
		body.velocity = new Vector3(0f, -2f, 0f);
		body.gameObject.AddComponent<CameraRelativeMovement>();
		Input.SetAxis("Vertical", 0.5f);
		PlayerLoop.Step();
		// Half forward input sets 2.5 along z while the falling y velocity of −2 is kept.
		Near(new Vector3(0f, -2f, 2.5f), body.velocity);
		// Added to an object without a Rigidbody, the component ends up disabled.
		Assert.False(Make<CameraRelativeMovement>().enabled);
	}

	[Fact]
	public void AnEmptyNameFallsBackToItsKeyAndAnAvatarWithoutAFieldShowsTheTextAsItsLabel()
	{
		Avatar avatar = MakeAvatar(true);
		avatar.SetItems(null, "Cub");
		// An empty name is not stored as blank; reading back shows the key, Cub.
		avatar.OnEndEditName("");
		avatar.SetItems(null, "Cub");
		Assert.Equal("Cub", avatar.inputField.text);
		Avatar label = MakeAvatar(false);
		label.SetItems(null, "Cub");
		// Without an input field, the key goes to the label text instead.
		Assert.Equal("Cub", label.iconName.text);
	}

	//MARK: Helpers

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// Compares by distance, so small rounding from rotations and smoothing does not fail a
		// test; the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// Kept under an inactive holder, as a scene keeps its prefabs.
	/// </summary>
	static T Prefab<T>(T component) where T : Component
	{
		GameObject holder = new GameObject("Prefabs");
		// Components on a child of an inactive holder do not run their Awake or Update, so the
		// template only serves as a source for copies.
		holder.SetActive(false);
		component.transform.SetParent(holder.transform);
		return component;
	}

	static T Child<T>(Component parent) where T : Component
	{
		// Putting the object under the parent makes GetComponentInChildren find it, and copies of
		// the parent include it.
		T child = Make<T>();
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// A hidden object whose tutorial, named by its key, shows and pauses the game once it is shown.
	/// </summary>
	static GameObject Hint(string key)
	{
		GameObject hint = new GameObject(key);
		// Hidden first, so the test's SetActive(true) is what shows the tutorial.
		hint.SetActive(false);
		hint.AddComponent<TutorialCheck>().shouldPauseGame = true;
		return hint;
	}

	static Avatar MakeAvatar(bool withField)
	{
		Avatar avatar = Make<Avatar>();
		avatar.icon = Make<Image>();
		avatar.iconName = Make<Text>();
		// A null field selects the label path.
		avatar.inputField = withField ? Make<InputField>() : null;
		return avatar;
	}
}
