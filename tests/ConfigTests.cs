using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The roulette's draws: GameConfigManager's rings read from their two files, weighted draws, a later
/// draw never earlier than a drawn slot until ResetWeightData, and the best entry. Its public
/// methods are called directly after Start(): thousands of draws are out of the player's reach.
/// </summary>
public class ConfigTests : PlayerTest
{
	[Fact]
	public void DrawsFollowTheWeightsAndTheBestIsTheHighestValue()
	{
		Start();
		GameConfigManager config = GameConfigManager.Instance;
		foreach (bool outer in new[] { true, false })
		{
			List<TurntableData> ring = outer ? config.TurntableOuterData : config.TurntableInnerData;
			Assert.Equal(6, ring.Count);
			int[] counts = new int[6];
			for (int i = 0; i < 4000; i++)
			{
				config.ResetWeightData();
				counts[Draw(config, outer).Index]++;
			}
			int sum = ring.Sum(d => d.Weight);
			for (int slot = 0; slot < 6; slot++)
			{
				double weight = (double)ring[slot].Weight / sum;
				Assert.InRange(counts[slot] / 4000.0, weight - 0.04, weight + 0.04);
			}
			TurntableData best = outer ? config.GetBestOuterData() : config.GetBestInnerData();
			Assert.Equal(ring.Max(d => d.Value), best.Value);
		}
	}

	[Fact]
	public void ALaterDrawNeverLandsEarlierUntilTheWeightsReset()
	{
		Start();
		GameConfigManager config = GameConfigManager.Instance;
		foreach (bool outer in new[] { true, false })
		{
			bool earlierAfterReset = false;
			int last = 0;
			for (int round = 0; round < 300; round++)
			{
				config.ResetWeightData();
				int first = Draw(config, outer).Index;
				earlierAfterReset |= first < last;
				last = first;
				for (int i = 0; i < 8; i++)
				{
					int next = Draw(config, outer).Index;
					Assert.True(next >= last);
					last = next;
				}
			}
			Assert.True(earlierAfterReset);
		}
	}

	static TurntableData Draw(GameConfigManager config, bool outer)
	{
		return outer ? config.RandomOuterData() : config.RandomInnerdata();
	}
}
