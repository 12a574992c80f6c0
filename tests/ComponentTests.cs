/*
 * Checks single scripts in isolation. Each test builds a bare GameObject, adds one script, and
 * drives it through SceneTest's Run, a host event sent by SendMessage, or a direct call. It then
 * asserts on the resulting rotation, render target or vertex colours.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : SceneTest {

	[Fact]
	public void TurnAndMoveTurnsAtDegreesPerSecond () {
		TurnAndMove turner = new GameObject ("Turner").AddComponent<TurnAndMove> ();
		turner.angleX = 0;
		turner.angleZ = 0;
		Run (1);
		// With angleX and angleZ zeroed only the y turn is left, so one second of Run should leave
		// y at 45.
		Assert.Equal (45, turner.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void MouseLookTurnsWithTheMouseAndClampsThePitch () {
		GameObject view = new GameObject ("View");
		view.AddComponent<Rigidbody> ();
		view.AddComponent<MouseLook> ();
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 1;
		Run (0.1f);
		Assert.Equal (75, view.transform.localEulerAngles.y, 2);
		// A pitch of 300 is -60 in the 0 to 360 range that eulerAngles returns.
		Assert.Equal (300, view.transform.localEulerAngles.x, 2);
		Assert.True (view.GetComponent<Rigidbody> ().freezeRotation);
	}

	[Fact]
	public void ColorCorrectionDrawsTheImageThroughItsMaterialWithTheRamp () {
		ColorCorrectionEffect effect = new GameObject ("Camera").AddComponent<ColorCorrectionEffect> ();
		effect.textureRamp = new Texture ();
		RenderTexture source = new RenderTexture (), destination = new RenderTexture ();
		effect.gameObject.SendMessage ("OnRenderImage", source, destination);
		Assert.Same (source, destination.drawnFrom);
		Assert.Same (effect.textureRamp, destination.drawnWith.properties["_RampTex"]);
	}

	[Fact]
	public void GradientColoursVerticesFromBottomToTop () {
		Gradient gradient = new GameObject ("Label").AddComponent<Gradient> ();
		List<UIVertex> vertices = new[] { 50f, -50f, 0f }.Select (y => new UIVertex { position = new Vector3 (0, y, 0) }).ToList ();
		gradient.ModifyVertices (vertices);
		// Vertices at y 50, -50 and 0 should get red 255, 0 and 127: full at the top, none at the
		// bottom, and 127 at mid-height.
		Assert.Equal (new byte[] { 255, 0, 127 }, vertices.Select (v => v.color.r));
	}
}
