/*
 * Base for the game tests: it resets the scripts' singletons, captures what code prints, and
 * clones enemies into play.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new game: the scripts' singletons are made anew.
public class SceneTest
{
	public SceneTest()
	{
		// Relies on both classes keeping a private static field named instance; the tests share
		// these fields and the player's scene, so parallel runs are turned off above.
		foreach (Type type in new Type[] { typeof(GameInfo), typeof(HeavyInfo) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// What the action prints.
	protected static string Output(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static string Frames(int count)
	{
		return Output(() => {
			for (int i = 0; i < count; i++)
				Player.Frame(0.02f);
		});
	}

	protected static GameObject Enemy(Vector3 position)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Scene.Enemy(), position, Quaternion.identity);
	}
}
