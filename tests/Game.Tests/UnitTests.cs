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
		string s = Run("tap Library", "wait 2", "screen", "tap TabPet", "wait 1", "tap Pet/Table/000List/Select", "wait 2", "screen", "tap Menus/Footer/Back", "wait 2", "screen");
		System.IO.File.WriteAllText("/tmp/scratch/out.txt", s);
	}
}
