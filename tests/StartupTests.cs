using torverix.cross.views;
using torverix.menu.views;
using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("game")]
	public class StartupTests
	{
		[Fact]
		public void SplashLeadsToTheMenuWithItsMusic()
		{
			World.Start("splash");
			World.Until(World.InMenu, "the menu");
			Assert.Contains(World.All<AudioSource>(), s => s.isPlaying && s.loop && s.clip.name.Contains("ambient"));
		}
	}
}
