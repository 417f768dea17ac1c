using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The content update of a release build (DataLoader.RELEASE): its data comes in packages from
// the package host stand-in, as the Host's --release joins it.
public class UpdateTests : Play
{
	[Fact]
	public void AReleaseBuildDownloadsItsPackagesOnceFetchesThemAgainAndUpdatesOnANewerPackageTime()
	{
		Home("Hanako", release: true);
		Assert.Contains("MainMap1(Clone)", Run("screen"));
		Assert.Equal("data/pkg.dat", server.Fetched[0]);
		Assert.Equal(server.Fetched.Distinct(), server.Fetched);

		// The cache cleared (its OK), then every package downloaded, the percentage shown.
		int fetched = server.Fetched.Count, packages = File.ReadAllBytes(Path.Combine(Resources.folder, "packages.bytes"))[0];
		Run("tap MenuButton", "wait 1", "tap ClearCache", "wait 1", "tap Right", "wait 2", "tap Download");
		Assert.Matches(new Regex("Loading\\(Clone\\)\n *Gauge \\[download-gauge [1-9][0-9]?%\\]\n *Progress \"[1-9][0-9]?%\""), Run("wait 0.1", "screen"));
		Run("wait 1");
		string[] again = server.Fetched.Skip(fetched).Where(p => p != "data/pkg.dat").ToArray();
		Assert.Equal(again.Distinct(), again);
		Assert.Equal(packages, again.Length);
		Assert.Equal(2, server.Fetched.Skip(fetched).Count(p => p == "data/pkg.dat"));
		Assert.DoesNotContain("Loading(Clone)", Run("screen"));

		// Packages newer than the list: the next request gets the list again and reloads the
		// global data from the packages.
		SkillsData skills = Singleton<Manager>.Instance.skillData;
		server.PackageTime = int.MaxValue;
		Run("tap MenuClose", "wait 1", "tap Present", "wait 2");
		Assert.Equal("data/pkg.dat", server.Fetched.Last());
		Assert.NotSame(skills, Singleton<Manager>.Instance.skillData);
		Assert.NotNull(Singleton<Manager>.Instance.skillData);
	}
}
