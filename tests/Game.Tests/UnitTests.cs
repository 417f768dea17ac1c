using UnityEngine;
using Xunit;

// The units: equipping and editing sets, the detail view, the skill popup, levelling up and the
// library, from the home map by taps.
public class UnitTests : Play
{
	[Fact]
	public void Scratch()
	{
		Home("Hanako");
		string s = Run("tap Units", "wait 3", "tap Set1/Chara/Detail/Info", "wait 2", "screen");
		s += "scale " + Singleton<HudManager>.Instance.unitVisual.localScale + " " + Singleton<HudManager>.Instance.unitVisual.name + "\n";
		s += Run("pinch 200", "wait 1");
		s += "scale " + Singleton<HudManager>.Instance.unitVisual.localScale + "\n";
		s += Run("pinch -80", "wait 1");
		s += "scale " + Singleton<HudManager>.Instance.unitVisual.localScale + "\n";
		System.IO.File.WriteAllText("/tmp/scratch/out.txt", s);
	}
}
