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
		string s = Run("tap Units", "wait 3", "tap Set1/Chara/Select", "wait 2", "screen", "tap 0_03_List/Select", "wait 1", "tap Ok", "wait 3", "screen");
		System.IO.File.WriteAllText("/tmp/scratch/out.txt", s);
	}
}
