/*
 * Tests single game components by building bare objects in code, setting their fields, advancing
 * frames through FrameDriver and then checking transforms, components, meshes, labels or the
 * loaded level. When a component's fields must be in place before its object switches on, Inactive
 * creates it on an inactive object, the test sets the fields and then activates the object. Each
 * test first calls FrameDriver.Reset. The frame counts and Time.time ranges below fit frames of
 * 0.05 s: the frame-rate label reads 20.0, and a mover at 10 units a second is at z = 5 after 10
 * frames.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;

public class BehaviourTests
{
	/// <summary>
	/// Compares vectors by the length of their difference, so small float error in rotations and
	/// positions passes; the message shows both values.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	/// <summary>
	/// The object is switched off before AddComponent, so the fields the caller sets next are in
	/// place when SetActive(true) starts the component.
	/// </summary>
	static GameObject Inactive<T>(out T script) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		script = go.AddComponent<T>();
		return go;
	}

	[Fact]
	public void AnimationsStartAtTheirOffset()
	{
		FrameDriver.Reset();
		GameObject a = Inactive(out AnimationOffsetter offsetter);
		Animator animator = a.AddComponent<Animator>();
		animator.Play("Idle");
		offsetter.animDurationLength = 1f;
		a.SetActive(true);
		AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
		Assert.True(state.IsName("Idle"));
		// A fresh Play would sit at time 0, so a normalized time above 0.001 shows the offset was
		// applied on activation.
		Assert.InRange(state.normalizedTime, 0.001f, 1f);

		GameObject b = Inactive(out AnimationSetOffset setOffset);
		Animation animation = b.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = "Walk", length = 4f };
		setOffset.animStartTime = 0.25f;
		b.SetActive(true);
		// The start time counts as a fraction of the clip length: 0.25 of a 4-second clip is 1
		// second.
		Assert.Equal(1f, animation["Walk"].time);
	}

	[Fact]
	public void BillboardFacesTheMainCameraAsItMoves()
	{
		FrameDriver.Reset();
		GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -5);
		Billboard board = new GameObject("Board").AddComponent<Billboard>();
		FrameDriver.Step();
		// The camera is at z = -5 and the board at the origin, so facing the camera means forward
		// is (0, 0, -1); after the camera moves to x = 5 it becomes (1, 0, 0).
		Near(new Vector3(0, 0, -1), board.transform.forward);
		cam.transform.position = new Vector3(5, 0, 0);
		FrameDriver.Step();
		Near(Vector3.right, board.transform.forward);
	}

	[Fact]
	public void LoopedEffectStopsAfterItsDurationAndStopsMoving()
	{
		FrameDriver.Reset();
		GameObject go = Inactive(out CFX3_AutoStopLoopedEffect stopper);
		stopper.effectDuration = 1f;
		CFX3_Demo_Translate move = go.AddComponent<CFX3_Demo_Translate>();
		move.speed = 10f;
		move.rotation = Vector3.zero;
		go.SetActive(true);
		ParticleSystem particles = go.GetComponent<ParticleSystem>();
		FrameDriver.Run(10);
		Assert.True(particles.isPlaying);
		// Moving at 10 units a second for 10 frames of 0.05 s gives 0.5 s, which is z = 5 along
		// forward; the zero rotation keeps the heading fixed.
		Near(new Vector3(0, 0, 5), go.transform.position);

		// RunUntil gives false if the particles are still playing after 40 frames, so the assert
		// also bounds the wait; 1.06 allows one frame past the 1-second duration.
		Assert.True(FrameDriver.RunUntil(() => !particles.isPlaying, 40));
		Assert.InRange(Time.time, 0.99f, 1.06f);
		// Stopping the effect also disables the mover, which is why the position stays the same
		// over the next 10 frames.
		Assert.False(move.enabled);
		Vector3 stoppedAt = go.transform.position;
		FrameDriver.Run(10);
		Assert.Equal(stoppedAt, go.transform.position);
	}

	[Fact]
	public void CameraViewportFollowsTheLinkedSprite()
	{
		FrameDriver.Reset();
		UICamera ui = new GameObject("UICamera").AddComponent<UICamera>();
		ui.gameObject.AddComponent<Camera>();
		GameObject root = new GameObject("UIRoot");
		root.AddComponent<UIRoot>();
		root.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		UISprite sprite = new GameObject("Sprite").AddComponent<UISprite>();
		sprite.transform.parent = root.transform;
		sprite.transform.position = new Vector3(1, 2, 0);
		sprite.width = 200;
		sprite.height = 100;
		CamViewportSpriteLink link = new GameObject("Cam").AddComponent<CamViewportSpriteLink>();
		link.spriteLink = sprite;
		link.camUI = ui;
		FrameDriver.Step();
		Rect rect = link.GetComponent<Camera>().rect;
		Assert.Equal(0.55625f, rect.x, 4);
		Assert.Equal(0.7f, rect.y, 4);
		Assert.Equal(0.1125f, rect.width, 4);
		Assert.Equal(0.1f, rect.height, 4);
	}

	[Fact]
	public void ParticleObjectTurnsOffWhenItsParticlesAreDone()
	{
		FrameDriver.Reset();
		GameObject go = new GameObject("Burst");
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.loop = false;
		particles.duration = 1f;
		go.AddComponent<DeactivateParticleWhenDone>();
		FrameDriver.Run(10);
		Assert.True(go.activeSelf);
		Assert.True(FrameDriver.RunUntil(() => !go.activeSelf, 40));
		// A one-shot system of 1 second counts as done a little after that, so the bound allows up
		// to two frames past it.
		Assert.InRange(Time.time, 0.99f, 1.11f);
	}

	/// <summary>
	/// Builds an EffectBase on its own object and sets its destruction mode; seconds only matters
	/// for Duration.
	/// </summary>
	static EffectBase Effect(EffectDestructionType.DestroyType mode, float seconds = 0f)
	{
		EffectBase effect = new GameObject(mode.ToString()).AddComponent<EffectBase>();
		effect.DestructionMode = new EffectDestructionType { DestroyMode = mode, Seconds = seconds };
		return effect;
	}

	[Fact]
	public void EffectEndsAsItsDestructionTypeSaysAndSignalsDone()
	{
		FrameDriver.Reset();
		EffectBase timed = Effect(EffectDestructionType.DestroyType.Duration, 1f);
		EffectBase kept = Effect(EffectDestructionType.DestroyType.None);
		EffectBase immediate = Effect(EffectDestructionType.DestroyType.Immediate);
		IEnumerator wait = EffectBase.CoroutineWaitForEffectCompletion(timed);
		FrameDriver.Step();
		// Uses == and not Assert.Null, because a destroyed Unity object is still a live reference
		// that only Unity's overloaded == reports as null.
		Assert.True(immediate == null);
		FrameDriver.Run(10);
		Assert.True(timed != null);
		// The wait coroutine keeps yielding (MoveNext is true) while the timed effect still
		// exists, and ends once it is destroyed.
		Assert.True(wait.MoveNext());

		Assert.True(FrameDriver.RunUntil(() => timed == null, 40));
		Assert.InRange(Time.time, 0.99f, 1.06f);
		Assert.False(wait.MoveNext());
		FrameDriver.Run(40);
		// With the None mode the effect survives 40 more frames, so that mode never destroys it.
		Assert.True(kept != null);
	}

	[Fact]
	public void RotateCircularTurnsAtItsRatePerSecond()
	{
		FrameDriver.Reset();
		RotateCircular spin = new GameObject("Spin").AddComponent<RotateCircular>();
		spin.scale = Vector3.up;
		spin.degPerSec = 90f;
		FrameDriver.Run(20);
		// At 90 degrees a second, 20 frames of 0.05 s give a quarter turn about the up axis, which
		// turns forward (0, 0, 1) into right (1, 0, 0).
		Near(Vector3.right, spin.transform.forward);
	}

	[Fact]
	public void ParticleHitPlacesAPooledSplatForOneSecond()
	{
		FrameDriver.Reset();
		GameObject prefab = new GameObject("Splat");
		prefab.SetActive(false);
		GameObject target = new GameObject("Target");
		ParticleSystem particles = target.AddComponent<ParticleSystem>();
		SplatTarget splats = target.AddComponent<SplatTarget>();
		splats.bloodSplat = prefab;
		GameObject other = new GameObject("Ground");
		particles.Collide(other, new Vector3(1, 0, 2));
		// The splat comes out of the prefab as the target's first child and is placed at the
		// collision point.
		Transform splat = target.transform.GetChild(0);
		Assert.True(splat.gameObject.activeSelf);
		Near(new Vector3(1, 0, 2), splat.position);

		Assert.True(FrameDriver.RunUntil(() => !splat.gameObject.activeSelf, 40));
		// The switched-off splat returns to the pool, and the second hit reuses it: the target
		// still has one child and the same splat moves to the new point.
		Assert.Single(splats.splatPool);
		particles.Collide(other, new Vector3(3, 0, 0));
		Assert.Equal(1, target.transform.childCount);
		Assert.True(splat.gameObject.activeSelf);
		Near(new Vector3(3, 0, 0), splat.position);
	}

	[Fact]
	public void PerfSceneShowsFrameRateAndLoadsItsLevelOnLiftedTouch()
	{
		FrameDriver.Reset();
		SwitchPerfScene perf = new GameObject("Perf").AddComponent<SwitchPerfScene>();
		perf.newLevelToLoad = "PerfScene2";
		FrameDriver.Run(12);
		// After 12 frames of 0.05 s the label shows 20.0 frames a second, followed by the name of
		// the level to load.
		Assert.Equal(new[] { "20.0", "Next Level: PerfScene2" }, GUI.Labels);
		Input.AddTouch(new Touch { phase = TouchPhase.Began });
		FrameDriver.Step();
		// A touch that only begins loads nothing; the level loads once a touch ends.
		Assert.Equal("", Application.loadedLevelName);
		Input.AddTouch(new Touch { phase = TouchPhase.Ended });
		FrameDriver.Step();
		Assert.Equal("PerfScene2", Application.loadedLevelName);
	}

	[Fact]
	public void ToggleMaterialSwitchesWhenAUnitEntersAndLeaves()
	{
		FrameDriver.Reset();
		GameObject go = Inactive(out ToggleMaterialUnitEnter toggle);
		Material empty = new Material(Shader.Find("Empty")), occupied = new Material(Shader.Find("Occupied"));
		toggle.MaterialEmpty = empty;
		toggle.MaterialOccupied = occupied;
		toggle.OccupiedAlpha = 0.4f;
		MeshRenderer shown = go.AddComponent<MeshRenderer>();
		MeshRenderer hidden = new GameObject("Hidden").AddComponent<MeshRenderer>();
		hidden.transform.parent = go.transform;
		shown.sharedMaterial = hidden.sharedMaterial = empty;
		hidden.enabled = false;
		go.SetActive(true);
		// OccupiedAlpha is written into the occupied material's _AlphaVal when the object is
		// switched on.
		Assert.Equal(0.4f, occupied.GetFloat("_AlphaVal"));

		Collider unit = new GameObject("Unit") { tag = UnitController.kTag }.AddComponent<BoxCollider>();
		Collider rock = new GameObject("Rock").AddComponent<BoxCollider>();
		go.SendMessage("OnTriggerEnter", rock);
		// The rock carries no unit tag, so its trigger leaves the material as it was; only a
		// collider tagged UnitController.kTag swaps it.
		Assert.Same(empty, shown.sharedMaterial);
		go.SendMessage("OnTriggerEnter", unit);
		Assert.Same(occupied, shown.sharedMaterial);
		// The disabled child renderer keeps the empty material, so only enabled renderers are
		// switched.
		Assert.Same(empty, hidden.sharedMaterial);
		go.SendMessage("OnTriggerExit", unit);
		Assert.Same(empty, shown.sharedMaterial);
	}

	[Fact]
	public void VertexColorerColoursEveryVertexOfItsQuad()
	{
		FrameDriver.Reset();
		GameObject go = Inactive(out VertexColorer colorer);
		colorer.MyColor = new Color32(255, 0, 0, 255);
		go.SetActive(true);
		Mesh mesh = go.GetComponent<MeshFilter>().sharedMesh;
		// The colorer supplies a four-vertex quad mesh, and every vertex takes MyColor on
		// activation and the new value whenever Color is set.
		Assert.Equal(4, mesh.vertexCount);
		Assert.All(mesh.colors32, c => Assert.Equal(new Color32(255, 0, 0, 255), c));
		colorer.Color = new Color32(0, 0, 255, 128);
		Assert.All(mesh.colors32, c => Assert.Equal(new Color32(0, 0, 255, 128), c));
	}

	[Fact]
	public void VertexColorersOnOneSharedMeshKeepTheirOwnColours()
	{
		FrameDriver.Reset();
		// Both filters get the same four-vertex mesh; the two reads below can only differ if each
		// colorer ends up with a mesh of its own.
		Mesh shared = new Mesh { vertices = new Vector3[4] };
		GameObject red = Inactive(out VertexColorer redColorer), blue = Inactive(out VertexColorer blueColorer);
		red.GetComponent<MeshFilter>().sharedMesh = blue.GetComponent<MeshFilter>().sharedMesh = shared;
		redColorer.MyColor = new Color32(255, 0, 0, 255);
		blueColorer.MyColor = new Color32(0, 0, 255, 255);
		red.SetActive(true);
		blue.SetActive(true);
		Assert.Equal(new Color32(255, 0, 0, 255), red.GetComponent<MeshFilter>().sharedMesh.colors32[0]);
		Assert.Equal(new Color32(0, 0, 255, 255), blue.GetComponent<MeshFilter>().sharedMesh.colors32[0]);
	}

	[Fact]
	public void DebugOnlyObjectsTurnOff()
	{
		FrameDriver.Reset();
		GameObject go = new GameObject("DebugPanel");
		go.AddComponent<DebugBehaviour>();
		FrameDriver.Step();
		// One frame is enough for the debug component to switch its object off.
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void RangeIconTesterShowsTheLocalizedString()
	{
		FrameDriver.Reset();
		RangeIconTester tester = new GameObject("Tester").AddComponent<RangeIconTester>();
		tester.LblTest = tester.gameObject.AddComponent<UILabel>();
		FrameDriver.Step();
		// The label shows the localized text, with its accented and special characters kept.
		Assert.Equal("Special characters: é ü ñ ß", tester.LblTest.text);
	}

	[Fact]
	public void CampaignArmyUnitShowsIconAndCountAndReportsClicks()
	{
		FrameDriver.Reset();
		UICampaignArmyUnit row = new GameObject("Row").AddComponent<UICampaignArmyUnit>();
		row.TextureUnit = new GameObject("Icon").AddComponent<UITexture>();
		row.LblUnitQty = new GameObject("Qty").AddComponent<UILabel>();
		row.LoadUnit(new PlayerArmyUnit(UnitType.Daqan_Spearmen, 3));
		Assert.Equal("3", row.LblUnitQty.text);
		// The icon texture is named after the unit type plus "_circle", and the quantity label
		// shows the count.
		Assert.Equal("Daqan_Spearmen_circle", row.TextureUnit.mainTexture.name);

		UICampaignArmyUnit clicked = null;
		row.Selected += unit => clicked = unit;
		row.gameObject.SendMessage("OnClicked");
		Assert.Same(row, clicked);
		Object.Destroy(row.gameObject);
		FrameDriver.Step();
		// Destroying the row clears its icon texture by the next frame.
		Assert.Null(row.TextureUnit.mainTexture);
	}
}
