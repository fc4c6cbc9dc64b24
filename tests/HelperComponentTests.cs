/*
 * Exercises the game's small helper pieces one at a time in an empty world rather than a booted
 * game: touch and key input, geometry tests, staged destruction, a projectile arc, particle
 * handling, auto-destructing effects, component caching, on-screen debug text and a few components
 * that act each frame. Each test builds its objects by hand and drives time with Frames or
 * Seconds, at 1/60 s a frame. Where a helper has a Process method, the test calls it itself after
 * each frame. Static settings such as the device type or graphics quality are put back in a
 * finally block, so a failed assertion does not leave them changed.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HelperComponentTests : GameTest
{
	const clControlBox.enControlButton A = clControlBox.enControlButton.Action;

	/// <summary>
	/// Subclass that wraps clMonoBase's particle methods under short names, passing an identity
	/// rotation to each fire.
	/// </summary>
	class FxHost : clMonoBase
	{
		public void Fire(string n, Vector3 p, bool local, bool optional) { mFireParticle(n, p, Quaternion.identity, local, optional); }
		public void Kill(string n, bool now) { mKillParticle(n, now); }
		public void KillAll(bool now) { mKillAllParticles(now); }
	}

	/// <summary>
	/// The object stays inactive while the component and its particle entry are set up. The
	/// component's start-up code runs on activation, so it then finds the list already filled.
	/// </summary>
	static clAutoDestructParticleSystem Fx(bool autoDestruct)
	{
		GameObject g = new GameObject("Fx");
		g.SetActive(false);
		clAutoDestructParticleSystem a = g.AddComponent<clAutoDestructParticleSystem>();
		a.particles = new[] { new clParticleData { particleSystem = g.AddComponent<ParticleSystem>(), autoDestruct = autoDestruct } };
		g.SetActive(true);
		return a;
	}

	[Fact]
	public void ControlBoxReadsTouchesInItsAreaOrKeysOnDesktop()
	{
		clControlBox box = new clControlBox();
		// The box is not yet enabled, so the tap at (100, 100) must not count as held.
		Input.Tap(100, 100); Frames(1);
		Assert.False(box.mIsControlDown(A));
		// Once the box is enabled, the tap in the same frame reads as both held and newly pressed.
		// One frame later it reads as released and no longer held.
		box.mEnabled(true);
		Assert.True(box.mIsControlDown(A) && box.mIsControlPress(A));
		Frames(1);
		Assert.True(box.mIsControlUp(A) && !box.mIsControlDown(A));
		Input.QueueTouches(new Touch { position = new Vector2(100, 100) }, new Touch { position = new Vector2(100, 1000) }); Frames(1);
		Assert.True(box.mIsControlDown(A)); // a second finger above the area does not hide the first
		// A lone touch at height 1000 lies outside the area, so nothing is held.
		Input.Tap(100, 1000); Frames(1);
		Assert.False(box.mIsControlDown(A));

		// On a desktop device type the box reads the Fire1 button instead of touches. The finally
		// block restores the handheld type that the other tests use.
		SystemInfo.deviceType = DeviceType.Desktop;
		try
		{
			clControlBox keys = new clControlBox();
			keys.mEnabled(true);
			bool down = false, press = false, up = false;
			Input.Press("Fire1");
			// The reads are scheduled inside frames 1 and 2. In the first, Fire1 must read as held
			// and pressed; in the second, as released.
			PlayerLoop.Later(() => { down = keys.mIsControlDown(A); press = keys.mIsControlPress(A); }, 1);
			PlayerLoop.Later(() => up = keys.mIsControlUp(A), 2);
			Frames(2);
			Assert.True(down && press && up);
		}
		finally { SystemInfo.deviceType = DeviceType.Handheld; }
	}

	[Fact]
	public void GeoFunctionsRotateAndTestShapes()
	{
		float x = 0, y = 0;
		// The assertion fits rotating the point (2, 1) by 90 degrees anticlockwise about (1, 1):
		// the offset (1, 0) turns to (0, 1), giving (1, 2).
		clGeoFunctions.mRotate(90, 2, 1, 1, 1, ref x, ref y);
		Assert.True(Mathf.Abs(x - 1) < 1e-4f && Mathf.Abs(y - 2) < 1e-4f);
		Assert.True(clGeoFunctions.mPointInRect(new Vector2(5, 5), new Rect(0, 0, 10, 10)));
		// A point on the rectangle's left edge does not count as inside.
		Assert.False(clGeoFunctions.mPointInRect(new Vector2(0, 5), new Rect(0, 0, 10, 10)));
		// (3, 4) lies exactly 5 from the origin and counts as inside; (3, 4.1) lies about 5.08
		// away and does not.
		Assert.True(clGeoFunctions.mPointInCircle(3, 4, 0, 0, 5) && !clGeoFunctions.mPointInCircle(3, 4.1f, 0, 0, 5));
		// Both calls use the right triangle under x + y = 1, with the vertices in opposite orders.
		// (0.2, 0.2) sums to 0.4 and lies inside; (0.6, 0.6) sums to 1.2 and lies outside.
		Assert.True(clGeoFunctions.mPointInTriangle(0.2f, 0.2f, 0, 0, 0, 1, 1, 0));
		Assert.False(clGeoFunctions.mPointInTriangle(0.6f, 0.6f, 0, 0, 1, 0, 0, 1));
	}

	[Fact]
	public void ShredderDestroysInStagesAndUnloadsAllButRescuedTextures()
	{
		Texture2D a = new Texture2D(4, 4) { name = "a" }, b = new Texture2D(4, 4) { name = "b" }, c = new Texture2D(4, 4) { name = "c" };
		GameObject root = new GameObject("Root"), keep = new GameObject("Keep");
		// Four sprites: three under Root with textures a, b and c, and one under Keep that shares
		// texture b.
		Transform[] parents = { root.transform, root.transform, root.transform, keep.transform };
		Texture2D[] textures = { a, b, c, b };
		for (int i = 0; i < 4; i++)
		{
			GameObject g = new GameObject("S" + i);
			g.transform.parent = parents[i];
			g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(textures[i], new Rect(0, 0, 4, 4), Vector2.zero);
		}
		clObjectShredder shredder = new clObjectShredder();
		shredder.RegisterForDestruction("Root", root, 0.04f, true);
		// Rescuing Keep's textures takes b off the unload list and rescuing c by name takes c off,
		// leaving only a.
		shredder.DoRescueTextures(keep.transform);
		shredder.SingleRescueTextureByName("c");
		Assert.Equal(new[] { a }, shredder.textureShredList);
		// Two frames are about 0.033 s, under the 0.04 s delay, so Root must still exist.
		for (int i = 0; i < 2; i++) { Frames(1); shredder.Process(); }
		Assert.True(root != null);
		// Four more frames with Process calls, then one frame for the destroy to take effect. Keep
		// survives, and both lists end empty.
		for (int i = 0; i < 4; i++) { Frames(1); shredder.Process(); }
		Frames(1);
		Assert.True(root == null && keep != null);
		Assert.Empty(shredder.textureShredList);
		Assert.Empty(shredder.shredList);
	}

	[Fact]
	public void ProjectileArchesToItsDestinationAndLands()
	{
		clDriveProjectile2D p = new GameObject("P").AddComponent<clDriveProjectile2D>();
		// The asserted positions fit a flight from (0, 0) to (10, 0) that peaks at height 2 and
		// lasts 1 s. After 30 frames, half a second, it must be at (5, 2).
		p.Initialize(Vector2.zero, new Vector2(10, 0), 2f, 1f, true);
		for (int i = 0; i < 6; i++) { Frames(1); p.Process(); }
		Assert.InRange(p.angle, 0f, 90f); // heading right and up, the way it travels
		for (int i = 0; i < 24; i++) { Frames(1); p.Process(); }
		Assert.True((p.position - new Vector2(5, 2)).magnitude < 1e-3f && !p.HasLanded());
		int n = 30;
		while (!p.HasLanded() && n < 70) { Frames(1); p.Process(); n++; }
		// Landing is reported on frame 60 or 61, one second at 60 frames a second, with one frame
		// of slack. One more step then leaves it exactly on the destination.
		Assert.InRange(n, 60, 61);
		Frames(1); p.Process();
		Assert.True(p.position == new Vector2(10, 0));
	}

	[Fact]
	public void MonoBaseFiresFindsAndKillsParticles()
	{
		GameObject pf = Object.Instantiate(Resources.Load("Playfield")) as GameObject;
		// Effects fired as non-local go into the Particles child of a loaded Playfield, so the
		// test loads one and points clGameRefs.pPlayfield at it before firing.
		clGameRefs.pPlayfield = new clGenericHolder<clPlayfield>();
		clGameRefs.pPlayfield.mAssign(ref pf);
		FxHost host = new GameObject("Host").AddComponent<FxHost>();
		host.pParticles = new GameObject("Fx").transform;
		host.pParticles.parent = host.transform;
		host.transform.position = new Vector3(10, 0, 0);
		Transform folder = pf.transform.Find("Particles");

		host.Fire("Spark", new Vector3(1, 2, 3), false, false);
		Assert.True(folder.GetChild(0).name == "Spark" && folder.GetChild(0).position == new Vector3(1, 2, 3));
		// At low quality an optional local effect is skipped, while non-optional ones still fire.
		// Quality returns to high in the finally block.
		clGameData.pQuality = clGameData.enGameQuality.Low;
		try
		{
			host.Fire("Spark", Vector3.zero, true, true);
			Assert.Equal(0, host.pParticles.childCount);
			// Local effects go under the host's pParticles, with the position taken as an offset
			// from the host: (10, 0, 0) plus up gives (10, 1, 0).
			host.Fire("Smoke", Vector3.up, true, false);
			host.Fire("Spark", Vector3.zero, true, false);
		}
		finally { clGameData.pQuality = clGameData.enGameQuality.High; }
		GameObject smoke = host.pParticles.GetChild(0).gameObject;
		Assert.True(smoke.name == "Smoke" && smoke.transform.position == new Vector3(10, 1, 0));
		// Smoke is given a looping particle system, set up while inactive as in Fx, so that a soft
		// kill has something to stop.
		smoke.SetActive(false);
		clAutoDestructParticleSystem ds = smoke.AddComponent<clAutoDestructParticleSystem>();
		ParticleSystem ps = smoke.AddComponent<ParticleSystem>();
		ps.loop = true;
		ds.particles = new[] { new clParticleData { particleSystem = ps } };
		smoke.SetActive(true);

		host.Kill("Smoke", false);
		host.Kill("Spark", false);
		Frames(1);
		// After the soft kills, Smoke is still there with looping off and emission at zero, while
		// Spark, which has no system, is gone. That leaves one child.
		Assert.True(host.pParticles.childCount == 1 && !ps.loop && ps.emissionRate == 0);
		host.Fire("Spark", Vector3.zero, true, false);
		// An immediate kill-all clears the local effects, but the first, non-local Spark stays in
		// the playfield folder.
		host.KillAll(true);
		Frames(1);
		Assert.Equal(0, host.pParticles.childCount);
		Assert.Equal(1, folder.childCount);
	}

	[Fact]
	public void AutoDestructDestroysItsObjectWhenItsSystemsAreDone()
	{
		clAutoDestructParticleSystem once = Fx(true), looped = Fx(false);
		// Seconds(1.9f) runs 114 frames and Seconds(0.2f) runs 12 more, 2.1 s in all. The one-shot
		// object must go within that last 0.2 s, while the looping one stays.
		Seconds(1.9f);
		Assert.True(once != null && looped != null);
		Seconds(0.2f);
		Assert.True(once == null && looped != null);
		// KillLoop(1f) gives the looping object about a second: it is still there after one frame
		// and gone after 66 more frames (1.1 s).
		looped.KillLoop(1f);
		Frames(1);
		Assert.True(looped != null); // lives out the time it was given
		Seconds(1.1f);
		Assert.True(looped == null);

		// An entry with no particle system at all and overrideLayer on: the object must be
		// destroyed after one frame, with no exception in the log.
		GameObject g = new GameObject("NoSystem");
		g.SetActive(false);
		clAutoDestructParticleSystem none = g.AddComponent<clAutoDestructParticleSystem>();
		none.overrideLayer = true;
		none.particles = new[] { new clParticleData() };
		g.SetActive(true);
		Frames(1);
		Assert.True(none == null && !Logged("Exception"));
	}

	[Fact]
	public void GenericHolderCachesTheObjectsParts()
	{
		GameObject g = new GameObject("G", typeof(MeshRenderer), typeof(Animation), typeof(clPlayfield)), bare = new GameObject("Bare");
		clGenericHolder<clPlayfield> h = new clGenericHolder<clPlayfield>(), e = new clGenericHolder<clPlayfield>();
		h.mAssign(ref g);
		e.mAssign(ref bare);
		// The holder caches the object, its transform and each of the three components. On an
		// object without those components, each cached part stays null.
		Assert.True(h.pObject == g && h.pTransform == g.transform && h.pMeshRender == g.GetComponent<MeshRenderer>() && h.pAnimation == g.GetComponent<Animation>() && h.pScript == g.GetComponent<clPlayfield>());
		Assert.True(e.pMeshRender == null && e.pAnimation == null && e.pScript == null);
	}

	[Fact]
	public void DebugDrawsNamedValuesOnScreen()
	{
		GUI.drawn.Clear();
		clDebug.mLog("speed", "3");
		// A name logged twice keeps only its latest value, and names keep the order in which they
		// were first logged. The drawn list holds a label and then one text block.
		clDebug.mLog("speed", "4");
		clDebug.mLog("lives", "2");
		Frames(1);
		Assert.NotNull(GameObject.Find("Debug"));
		Assert.Equal(new[] { "Debug", "\n\nspeed Value: 4\nlives Value: 2\n" }, GUI.drawn);
	}

	[Fact]
	public void AttachedComponentsDoTheirJob()
	{
		GameObject off = new GameObject("Off");
		off.AddComponent<clDEBUG_DisableOnAwake>();
		Assert.False(off.activeSelf);

		clRotateOverTime rot = new GameObject("Rot").AddComponent<clRotateOverTime>();
		rot.rotationVector = new Vector3(0, 0, 45);
		clRotateOverTime child = new GameObject("Child").AddComponent<clRotateOverTime>();
		child.rotationVector = rot.rotationVector;
		child.local = true;
		// The parent is turned 90 degrees and Child rotates locally, so its local angle is read,
		// not its world angle.
		child.transform.parent = new GameObject("Turned") { transform = { rotation = Quaternion.Euler(0, 0, 90) } }.transform;
		child.transform.localRotation = Quaternion.identity;
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(1, 2, 3);
		clFollowTransform follow = new GameObject("Follow").AddComponent<clFollowTransform>();
		follow.targetTransform = target;
		follow.offset = Vector3.up;
		// With the isIphoneX flag on, the menu object moves to its iPhoneX offset rather than
		// galaxyS8Plus.
		clMenuCamera.isIphoneX = true;
		clMenuOffsetComponent moved = new GameObject("Menu").AddComponent<clMenuOffsetComponent>();
		moved.iPhoneX = new Vector3(0, -1, 0);
		moved.galaxyS8Plus = new Vector3(5, 0, 0);
		Frames(1);
		Assert.True(moved.transform.position == new Vector3(0, -1, 0));
		Assert.True(follow.transform.position == new Vector3(1, 3, 3));
		target.position = new Vector3(5, 0, 0);
		// Seconds(1.99f) rounds up to 120 frames, exactly 2 s. At 45 degrees a second that turns
		// both rotators to 90 degrees, and the follower has reached the moved target plus its
		// offset.
		Seconds(1.99f);
		Assert.True(follow.transform.position == new Vector3(5, 1, 0));
		Assert.InRange(rot.transform.eulerAngles.z, 89f, 91f);
		Assert.InRange(child.transform.localEulerAngles.z, 89f, 91f);
	}

	[Fact]
	public void NewsfeedPictureIsShownFromItsSavedFile()
	{
		Texture2D photo = new Texture2D(8, 4);
		Directory.CreateDirectory(SaveDir);
		// PNG bytes are saved under the .jpg name. The loaded sprite is checked only for the
		// picture's 8 by 4 size.
		File.WriteAllBytes(Path.Combine(SaveDir, "newsfeed.jpg"), photo.EncodeToPNG());
		SpriteRenderer sr = new GameObject("Newsfeed").AddComponent<SpriteRenderer>();
		clPopupNewsfeed.mApplyNewsfeedPicture(ref sr);
		Assert.Equal(new Rect(0, 0, 8, 4), sr.sprite.rect);
	}

	[Fact]
	public void MenuPlayerWearsTheShopBallsMaterial()
	{
		clGameRefs.pProfileManager = new GameObject("Profile").AddComponent<clProfileManager>();
		// Shop index 1 should give the menu player the second material, m1, after one frame.
		Profile.mSetShopIndex(1);
		clThemeManager theme = new GameObject("Theme").AddComponent<clThemeManager>();
		theme.playerMaterials = new[] { new Material { name = "m0" }, new Material { name = "m1" } };
		clMenuPlayer player = new GameObject("MenuPlayer").AddComponent<clMenuPlayer>();
		player.theMesh = new GameObject("Mesh", typeof(MeshRenderer));
		Frames(1);
		Assert.Same(theme.playerMaterials[1], player.theMesh.GetComponent<Renderer>().sharedMaterial);
	}

	[Fact]
	public void ThemeColoursStartWhite()
	{
		clTheme t = new GameObject("Theme").AddComponent<clTheme>();
		Color32 white = Color.white;
		// Color.white converts to a Color32 with every channel full, the value each of the five
		// colour fields must start at.
		Assert.Equal(new[] { white, white, white, white, white }, new[] { t.BackgroundColor, t.PlayerColor, t.menuTextColor, t.menuButtonColor, t.menuFaderColor });
	}
}
