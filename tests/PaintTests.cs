/*
 * Drives the garage paint menu through its public handlers and checks the colour code it writes.
 * In that code each paint place takes nine digits: three per channel, each a slider value times
 * 100, padded to three digits. The first test paints three places, follows the colours onto the
 * machine's materials, particles and trail, then saves. The second checks how initPaint pads a
 * short code and that a place's button edits only its own nine digits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PaintTests : GameTest
{
	private static Material Painted(Garage g, string name)
	{
		// Reads the renderer under the first left-leg connector; Single throws unless exactly one
		// of its materials has a name starting with the given text.
		MeshRenderer mesh = g.Machine._leftLegConnector[0].transform.GetChild(0).GetComponent<MeshRenderer>();
		return mesh.materials.Single(m => m.name.StartsWith(name));
	}

	// The paint menu's red, green and blue sliders moved to these values.
	private static void Sliders(Garage g, params float[] rgb)
	{
		// Only the first three values are read; passing fewer than three throws.
		for (int i = 0; i < 3; i++)
		{
			g.Colors._rgbSlider[i].value = rgb[i];
		}
	}

	[Fact]
	public void PaintingTheMachineRecoloursItsPartsAndEffects()
	{
		Garage g = Garage.Open();

		g.UI.showPaint();
		g.Colors.initPaint();
		EngineLoop.Step();
		g.Colors.paintSub();
		EngineLoop.Step();
		// 0.2, 0.4 and 0.6 become "020040060", the second nine digits of the code asserted below.
		Sliders(g, 0.2f, 0.4f, 0.6f);
		EngineLoop.Step();
		g.Colors.paintLight();
		EngineLoop.Step();
		Sliders(g, 1f, 0.5f, 0f);
		EngineLoop.Step();
		g.Colors.paintLCD();
		EngineLoop.Step();
		Sliders(g, 0.45f, 0.55f, 0.65f);
		EngineLoop.RunFor(1.5f);

		Assert.Equal("100100100020040060040040040100085030100050000", g.Data._colorCode.Substring(0, 45));
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f), Painted(g, "color2").color);
		Assert.Equal(new Color(1f, 1f, 1f), Painted(g, "color1").color);
		Assert.Equal(new Color(1f, 0.5f, 0f), Painted(g, "color5").color);
		// The light place's emission is its colour times 1.2, so (1, 0.5, 0) gives (1.2, 0.6, 0).
		Assert.Equal(new Color(1.2f, 0.6f, 0f), Painted(g, "color5").GetColor("_EmissionColor"));
		Assert.Equal(new Color(0.45f, 0.55f, 0.65f), Painted(g, "LCD").color);
		Assert.Equal(new Color(1f, 0.5f, 0f), g.Particles.main.startColor.color);
		Assert.Equal(new Color(1f, 0.5f, 0f), g.Trail.TrailData.SimpleColorOverLifeStart);
		// The trail fades from the light colour to the same colour at zero alpha.
		Assert.Equal(new Color(1f, 0.5f, 0f, 0f), g.Trail.TrailData.SimpleColorOverLifeEnd);

		g.Colors.saveColor();
		g.UI.exitPaint();

		Assert.Equal(g.Data._colorCode, playerParameter._colorMain);
		Assert.False(commonVariables._alwaysRepaintMode);
	}

	[Fact]
	public void EachPaintPlaceEditsItsOwnNineDigits()
	{
		Garage g = Garage.Open();
		g.Data._colorCode = "100100100080080080040040040100085030020075100";

		g.Colors.initPaint();
		EngineLoop.Step();

		// initPaint pads the 45-digit code to 81 digits by adding four places of nine digits each,
		// 36 digits in all.
		Assert.Equal("100100100080080080040040040100085030020075100000000000090085060090080050000000000", g.Data._colorCode);
		Assert.Equal("100", g.Colors._rgbValues[0].text);
		Transform menu = GameObject.Find("UI Root/vanish/leftSide/Container/paintMenu").transform;
		Assert.Equal(new[] { "LCD COLOR", "METAL COLOR", "METAL SHINE", "GLASS COLOR" }, Enumerable.Range(8, 4).Select(i => menu.GetChild(i).GetComponentInChildren<UILabel>().text));

		g.Colors._paintBtns[8].SendMessage("OnClick");
		EngineLoop.Step();
		Sliders(g, 0.05f, 0.5f, 1f);
		EngineLoop.Step();

		Assert.Equal("GLASS COLOR", g.Colors._selectColorTitle.text);
		Assert.False(g.Colors._paintBtns[8].isEnabled);
		// Button 8 edits digits 72 to 80 only: sliders 0.05, 0.5 and 1 become "005050100".
		Assert.Equal("100100100080080080040040040100085030020075100000000000090085060090080050000000000".Substring(0, 72) + "005050100", g.Data._colorCode);

		g.Colors.paintMain();
		EngineLoop.Step();
		// The main place's green digits are "100", so paintMain moves the green slider to 1.
		Assert.Equal(1f, g.Colors._rgbSlider[1].value);
		Assert.Equal("100", g.Colors._rgbValues[1].text);

		g.Data._colorCode = g.Data._colorCode.Substring(0, 72);
		g.Colors.initPaint();
		// A 72-digit code gains one zero place and is 81 digits long again.
		Assert.Equal(81, g.Data._colorCode.Length);
		Assert.EndsWith("000000000", g.Data._colorCode);
	}
}
