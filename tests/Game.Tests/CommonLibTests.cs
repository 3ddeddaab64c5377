/*
 * Checks CommonLib's interval helpers. between_interval excludes a band's minimum and includes its
 * maximum. return_according_difference tries the longest band, then middle, then shortest, and
 * falls back to defaultValue; a null selection gives 0.
 */
using Xunit;

namespace Game.Tests
{
	// The interval bands the AI and the score use (CommonLib.return_according_difference).
	public class CommonLibTests
	{
		static interval Band(int min, int max, float value) { return new interval { minInterval = min, maxInterval = max, givenValue = value }; }

		[Fact]
		public void BandIsOpenAtTheMinimumAndClosedAtTheMaximum()
		{
			interval band = Band(0, 10, 1f);
			Assert.False(CommonLib.between_interval(0, band));
			Assert.True(CommonLib.between_interval(1, band));
			Assert.True(CommonLib.between_interval(10, band));
			Assert.False(CommonLib.between_interval(11, band));
		}

		[Fact]
		public void FirstMatchingBandWinsFromLongestAndNullGivesZero()
		{
			// The bands overlap. 7 lies in both longest (5,20] and middle (0,10] and gives 3, so
			// longest is tried first. 3 lies only in middle, 0 only in shortest, and 50 in none,
			// which yields the default 9.
			differenceSelection bands = new differenceSelection {
				longest = Band(5, 20, 3f), middle = Band(0, 10, 2f), shortest = Band(-10, 0, 1f), defaultValue = 9f };
			Assert.Equal(3f, CommonLib.return_according_difference(7, bands));
			Assert.Equal(2f, CommonLib.return_according_difference(3, bands));
			Assert.Equal(1f, CommonLib.return_according_difference(0, bands));
			Assert.Equal(9f, CommonLib.return_according_difference(50, bands));
			Assert.Equal(0f, CommonLib.return_according_difference(7, null));
		}
	}
}
