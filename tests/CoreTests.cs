/*
 * Xunit tests that add one component to a fresh object, step frames or seconds through the Helper
 * base, and check the transform, GUI alpha, material or camera values left behind. Several
 * theories run the same checks against each near-identical class by type.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests : Helper {
	/// <summary>
	/// Expects exactly one DrawTexture among the recorded GUI calls and reads its alpha.
	/// </summary>
	static float Alpha() { return GUI.drawn.Single(d => d.kind == "DrawTexture").color.a; }

	[Theory]
	[InlineData(typeof(OBREVIO_RotateObject_YAxis))]
	[InlineData(typeof(PeldeVel_RotateObject_YAxis))]
	public void RotateTurnsSpeedDegreesASecondAboutWorldUp(Type type) {
		GameObject go = Make("spinner");
		go.transform.rotation = Quaternion.Euler(30, 0, 0);
		go.AddComponent(type);
		Frames(15);
		Vector3 e = go.transform.eulerAngles;
		// Turning about world up keeps the starting 30 degree pitch while the yaw reaches 90.
		Assert.Equal(30, e.x, 2);
		Assert.Equal(90, e.y, 2);
	}

	[Fact]
	public void FollowTransformTakesPositionAndForwardWithFaceForward() {
		GameObject target = Make("target", 1, 2, 3);
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		FollowTransform follow = Add<FollowTransform>("follower");
		follow.targetTransform = target.transform;
		Frames(1);
		Assert.Equal(new Vector3(1, 2, 3), follow.transform.position);
		// The target is yawed 90 degrees, so its forward is +x. Without faceForward, the
		// follower's forward keeps x at 0.
		Assert.Equal(0, follow.transform.forward.x, 3);
		follow.faceForward = true;
		Frames(1);
		Assert.Equal(1, follow.transform.forward.x, 3);
	}

	[Fact]
	public void CrossFadeRisesToOpaqueAtHalfTimeThenFallsAndIsDestroyed() {
		Add<OBREVIO_CrossFadeScene>("fade").theTexture = Tex("black");
		Frames(1);
		// The alpha checks trace a rise from 0 to 1 over 1.5 seconds, then a fall at the same
		// rate, after which the object is gone.
		Assert.Equal(0, Alpha(), 2);
		Seconds(0.75f);
		Assert.Equal(0.5f, Alpha(), 1);
		Seconds(0.75f);
		Assert.Equal(1, Alpha(), 1);
		Seconds(0.75f);
		Assert.Equal(0.5f, Alpha(), 1);
		Seconds(0.8f);
		Assert.Empty(Host.sceneObjects);
	}

	[Theory]
	[InlineData(typeof(OBREVIO_FadeInScene))]
	[InlineData(typeof(PeldeVel_FadeInScene))]
	public void FadeInGoesFromOpaqueToClearThenIsDestroyed(Type type) {
		Component fade = Make("fade").AddComponent(type);
		type.GetField("theTexture").SetValue(fade, Tex("black"));
		Frames(1);
		Assert.Equal(1, Alpha(), 1);
		Seconds(1.5f - Dt);
		// Half alpha at about 1.5 seconds means clear at about 3, so 1.5 more seconds outlasts the
		// fade.
		Assert.Equal(0.5f, Alpha(), 2);
		Assert.Equal(Color.black.r, GUI.drawn[0].color.r);
		Seconds(1.5f);
		Assert.Empty(Host.sceneObjects);
	}

	[Fact]
	public void AnimatedUVsMoveTheOffsetOnlyWhileRendered() {
		OBREVIO_AnimatedUVs uvs = Add<OBREVIO_AnimatedUVs>("water");
		Material m = new Material(Shader.Find("Diffuse"));
		uvs.gameObject.AddComponent<Renderer>().materials = new[] { m };
		uvs.uvAnimationRate = new Vector2(0.5f, 2);
		Frames(30);
		// The offset equals the rate, so the 30 frames are expected to add up to one second.
		Assert.Equal(0.5f, m.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(2, m.GetTextureOffset("_MainTex").y, 3);
		uvs.renderer.enabled = false;
		Frames(30);
		Assert.Equal(0.5f, m.GetTextureOffset("_MainTex").x, 3);
	}

	[Theory]
	[InlineData(typeof(SetupCullingDistances))]
	[InlineData(typeof(OBREVIO_SetupCullingDistances))]
	[InlineData(typeof(PeldeVel_SetupCullingDistances))]
	public void CullingDistancesGoToLayersTenToTwelve(Type type) {
		Camera cam = Add<Camera>("camera");
		Component setup = cam.gameObject.AddComponent(type);
		type.GetField("small").SetValue(setup, 5f);
		type.GetField("far").SetValue(setup, 50f);
		Frames(1);
		// Layers 9 to 13 are read: 10 gets small, 11 a fixed 13, 12 gets far, and 9 and 13 stay 0.
		Assert.Equal(new float[] { 0, 5, 13, 50, 0 }, cam.layerCullDistances.Skip(9).Take(5));
	}

	[Fact]
	public void MaterialHighlighterPulsesTowardsHighlightAndRestores() {
		MaterialHighlighter h = Add<MaterialHighlighter>("wall");
		Material[] ms = { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) { color = new Color(0, 0, 1) } };
		h.gameObject.AddComponent<Renderer>().materials = ms;
		h.highlightcolour = new Color(1, 0, 0);
		h.duration = 1;
		Frames(1);
		h.gameObject.SendMessage("Chat", "HighlightOn");
		Seconds(0.5f - Dt);
		// Halfway through the 1 second pulse each material is half way to red: blue gives r and b
		// of 0.5, and white gives g of 0.5.
		Assert.Equal(0.5f, ms[1].color.r, 2);
		Assert.Equal(0.5f, ms[1].color.b, 2);
		Assert.Equal(0.5f, ms[0].color.g, 2);
		h.gameObject.SendMessage("Chat", "HighlightOff");
		Frames(1);
		Assert.Equal(new Color(0, 0, 1), ms[1].color);
		Assert.Equal(Color.white, ms[0].color);
	}

	[Fact]
	public void InteractionMarkerEmitsOnlyWhileTheCameraIsNear() {
		Camera cam = Add<Camera>("camera");
		ParticleEmitter emitter = Add<ParticleEmitter>("marker", 0, 0, 20);
		emitter.gameObject.AddComponent<OBREVIO_InteractionMarker_Controller>();
		Frames(1);
		Assert.False(emitter.emit);
		cam.transform.position = new Vector3(0, 0, 10);
		Frames(1);
		// At distance 20 the emitter stays off; at distance 10 it turns on.
		Assert.True(emitter.emit);
	}
}
