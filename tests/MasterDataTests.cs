using System;
using System.Linq;
using MasterData;
using UnityEngine;
using Xunit;

// Job 20: the master data queries on the shipped tables.
public class MasterDataTests : GameTest
{
	static int[] Ids(DataBase[] rows) => rows.Select(r => r.id).ToArray();

	[Fact]
	public void ShopListsFollowTheirFlags()
	{
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Ids(Shops.GetListByStageId()));
		Assert.Equal(new[] { 1, 2 }, Ids(Shops.GetListForGameStartFix()));
		Assert.Equal(new[] { 3, 4, 5, 6 }, Ids(Shops.GetListForGameStartRandom()));
		Assert.Equal(new[] { 1, 2, 3 }, Ids(Shops.GetListForNpcWithoutAd()));
		Assert.Equal(new[] { 4, 5 }, Ids(Shops.GetListForNpcWithAd()));
	}

	[Fact]
	public void BeatsByStageAndByWaveReached()
	{
		Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(StageBeats.GetsByStageId(1)));
		Assert.Empty(StageBeats.GetsByStageIdWithWave(1, 1));
		Assert.Equal(new[] { 1, 2 }, Ids(StageBeats.GetsByStageIdWithWave(1, 2)));
		Assert.Empty(StageBeats.GetsByStageIdWithWave(9001, 3));
	}

	[Fact]
	public void SetGimicsByStage()
	{
		Assert.Equal(new[] { 1, 2 }, Ids(StageSetGimics.GetsByStageId(1)));
		Assert.Equal(new[] { 3 }, Ids(StageSetGimics.GetsByStageId(9001)));
	}

	[Fact]
	public void WavesOfAStageAndDetailsOfAWave()
	{
		Assert.Equal(new[] { 1, 2, 3 }, Ids(StageWaves.GetsByStageId(1)));
		Assert.Equal(new[] { 3, 4 }, Ids(StageWaveDetails.GetsByStageWaveId(2)));
		Assert.Equal(2.5f, StageWaveDetails.Get(4).npc_spawn_delay);
	}

	[Fact]
	public void DefinesByKeyAndRowsById()
	{
		Assert.Equal(10, GameDefines.GetByKey("KEY_CONTINUE_JEWEL"));
		Assert.Equal(0, GameDefines.GetByKey("NO_SUCH_KEY"));
		Assert.Equal("achievement_58", Achievements.Get(58).android_key);
		Assert.Null(Gimics.Get(-1));
	}

	[Fact]
	public void EasingsRunFromStartToEnd()
	{
		Func<float, float, float, float>[] eases = { Util.Lerp.Linear, Util.Lerp.EaseInQuad, Util.Lerp.EaseOutQuad,
			Util.Lerp.EaseInOutQuad, Util.Lerp.EaseInExpo, Util.Lerp.EaseOutElastic };
		foreach (var ease in eases)
		{
			Assert.Equal(2f, ease(0f, 2f, 6f), 3);
			Assert.Equal(6f, ease(1f, 2f, 6f), 3);
		}
		Assert.Equal(4f, Util.Lerp.EaseInOutQuad(0.5f, 2f, 6f), 3);
		Func<float, Vector3, Vector3, Vector3>[] moves = { Util.Lerp.Linear, Util.Lerp.EaseOutQuad, Util.Lerp.EaseOutElastic };
		foreach (var move in moves)
		{
			Assert.Equal(Vector3.zero, move(0f, Vector3.zero, Vector3.one));
			Assert.Equal(Vector3.one, move(1f, Vector3.zero, Vector3.one));
		}
	}
}
