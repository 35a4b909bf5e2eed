using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		foreach (Type type in new Type[] { typeof(GameInfo), typeof(HeavyInfo) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static string Frames(int count)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			for (int i = 0; i < count; i++)
				Player.Frame(0.02f);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	[Fact]
	public void GameManagerPutsSixteenEnemiesOnTheGridCountsFramesAndShowsTheHealth()
	{
		Player.Load(Scene.Build());
		Frames(1);
		GameInfo.Instance.heavyHealt = 42;
		string shown = Frames(1);

		Assert.Equal(16, GameInfo.Instance.enemies.Count);
		for (int i = 0; i < 4; ++i)
			for (int j = 0; j < 4; ++j)
				Assert.Equal(new Vector3(2 * i + 8, 1.2f, 4 * j - 6.5f), ((GameObject)GameInfo.Instance.enemies[4 * i + j]).transform.position);
		Assert.Equal(2, GameInfo.Instance.nbInteration);
		Assert.Equal(0.04f, GameInfo.Instance.timeElapse, 5);
		Assert.Contains("42", shown);
	}
}
