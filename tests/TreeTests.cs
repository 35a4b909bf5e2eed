/*
 * Checks the behaviour tree nodes, mostly outside any scene: how composites order and stop their
 * children, random and Bayesian choice, and the printed tree with its visit rates. It also runs
 * two Heavy tasks and the manager's AddBullet in a loaded scene. In these runs a plain Task fails
 * and a CloseToGoalTask succeeds, which gives known outcomes, and fixed seeds make the draws
 * repeatable.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TreeTests : SceneTest
{
	[Fact]
	public void SelectorStopsAtTheFirstSuccessAndSequencerAtTheFirstFailure()
	{
		Task failure = new Task(), success = new CloseToGoalTask(), last = new CloseToGoalTask();
		Selector selector = new Selector();
		Sequencer sequencer = new Sequencer();
		foreach (Task child in new Task[] { failure, success, last }) {
			selector.Add(child);
			sequencer.Add(child);
		}
		// The Selector runs failure, then success, and stops; the Sequencer stops at failure,
		// giving 2, 1 and 0 visits.
		Assert.Equal(BehaResult.Success, selector.run(null));
		Assert.Equal(BehaResult.Failure, sequencer.run(null));
		Assert.Equal(new int[] { 2, 1, 0 }, new int[] { failure.nbVisit, success.nbVisit, last.nbVisit });
		Assert.Equal(BehaResult.Failure, new Selector().run(null));
	}

	[Fact]
	public void ADecoratorRunsItsChildAndFailsWithout()
	{
		Decorator decorator = new Decorator();
		Assert.Equal(BehaResult.Failure, decorator.run(null));
		decorator.child = new CloseToGoalTask();
		Assert.Equal(BehaResult.Success, decorator.run(null));
	}

	[Fact]
	public void ARandomSelectorRunsItsShuffledChildrenUntilOneSucceeds()
	{
		RandomSelector selector = new RandomSelector();
		Assert.Equal(BehaResult.Failure, selector.run(null));
		List<Task> children = new List<Task> { new Task(), new Task(), new Task(), new Task() };
		children.ForEach(selector.Add);
		// The fixed seed makes the shuffle repeatable; the order check below relies on seed 3
		// changing the order.
		UnityEngine.Random.seed = 3;
		Assert.Equal(BehaResult.Failure, selector.run(null));
		// All four children fail, so each is run once in its shuffled turn.
		Assert.All(children, child => Assert.Equal(1, child.nbVisit));
		Assert.NotEqual(children, selector.children);
		selector.Add(new CloseToGoalTask());
		Assert.Equal(BehaResult.Success, selector.run(null));
	}

	[Fact]
	public void PrintShowsTheTreeAndPrintStatsItsVisitsPerFrame()
	{
		Selector tree = new Selector();
		Sequencer sequence = new Sequencer();
		sequence.Add(new CloseToGoalTask());
		tree.Add(sequence);
		tree.Add(new StopTask());
		tree.run(null);
		GameInfo.Instance.nbInteration = 2;
		Assert.Equal("Selector: (Sequencer: (CloseToGoalTask), StopTask)", tree.Print());
		// Each rate is visits over frames, 1 over 2 here; StopTask is never run, because the
		// Sequencer succeeds first.
		Assert.Equal("Selector- 0.5: (Sequencer- 0.5: (CloseToGoalTask- 0.5), StopTask- 0)", tree.PrintStats());
	}

	[Fact]
	public void TheHeavyStopsAndThenMovesRandomlyOnceArrived()
	{
		GameObject heavy = Scene.Heavy(new Vector3(0, 0.5f, 0), Scene.Bullet());
		HeavyBehaviour behaviour = heavy.GetComponent<HeavyBehaviour>();
		Player.Load(heavy);
		Frames(20);
		Assert.Equal(BehaResult.Success, new StopTask().run(behaviour));
		Assert.Equal(Vector3.zero, behaviour.Velocity);
		Assert.Equal(heavy.transform.position, behaviour.target);

		UnityEngine.Random.seed = 1;
		Assert.Equal(BehaResult.Success, new MoveRandomTask().run(behaviour));
		Vector3 target = behaviour.target;
		// The random target lies within 3 units of the Heavy but not on it, at the Heavy's own
		// height; a second run right away keeps it.
		Assert.InRange((target - heavy.transform.position).magnitude, 0.01f, 3);
		Assert.Equal(heavy.transform.position.y, target.y);
		new MoveRandomTask().run(behaviour);
		Assert.Equal(target, behaviour.target);
	}

	[Fact]
	public void GameManagerAddsABullet()
	{
		GameObject[] scene = Scene.Build();
		Player.Load(scene);
		scene[2].GetComponent<GameManager>().AddBullet(new Vector3(1, 2, 3), Vector3.zero);
		// The manager records the clone's GameObject, which is in the scene and is found by its
		// copied tag.
		GameObject bullet = (GameObject)Assert.Single(GameInfo.Instance.bullets);
		Assert.Same(bullet, GameObject.FindGameObjectWithTag("Bullet"));
		Assert.Equal(new Vector3(1, 2, 3), bullet.transform.position);
	}

	[Fact]
	public void AdaptiveTaskUpdatesItsHypothesesByBayesAndRunsOneDrawnByProbability()
	{
		HypotheseNode likely = new HypotheseNode(0.5f), unlikely = new HypotheseNode(0.5f);
		likely.child = new CloseToGoalTask();
		Observation seen = new Observation();
		seen.addHypothese(likely, 0.9f);
		seen.addHypothese(unlikely, 0.1f);
		seen.observed = true;
		AdaptiveTask task = new AdaptiveTask(new List<Observation> { seen }, new List<HypotheseNode> { likely, unlikely });
		UnityEngine.Random.seed = 1;
		BehaResult first = task.run(null);
		// Bayes from 0.5 each: 0.5 × 0.9 / (0.5 × 0.9 + 0.5 × 0.1) = 0.45 / 0.5 = 0.9, leaving
		// 0.1; the observation is then cleared.
		Assert.Equal(0.9f, likely.Prob, 5);
		Assert.Equal(0.1f, unlikely.Prob, 5);
		Assert.False(seen.observed);
		// Only likely has a child, one that succeeds, so the result shows which hypothesis was
		// drawn.
		Assert.Equal(likely.nbVisit == 1 ? BehaResult.Success : BehaResult.Failure, first);

		for (int i = 0; i < 99; i++)
			task.run(null);
		Assert.Equal(100, likely.nbVisit + unlikely.nbVisit);
		// With no new observation the probabilities stay at 0.9 and 0.1, so about 90 of 100 draws
		// pick likely; the range leaves room for chance.
		Assert.InRange(likely.nbVisit, 80, 97);
	}

	[Fact]
	public void AdaptiveTaskFindsANodeProblemWhenTheProbabilitiesDoNotSumToOneAndProbStaysWithinZeroAndOne()
	{
		HypotheseNode one = new HypotheseNode(0.5f), other = new HypotheseNode(0.5f);
		AdaptiveTask task = new AdaptiveTask(new List<Observation>(), new List<HypotheseNode> { one, other });
		// Prob is clamped into 0 to 1: -0.5 becomes 0, so the two sum to 0.5, not one.
		other.Prob = -0.5f;
		Assert.Equal(0, other.Prob);
		Assert.Equal(BehaResult.NodeProblem, task.run(null));
		// 1.5 becomes 1, and 1 + 0 sums to one.
		one.Prob = 1.5f;
		Assert.Equal(1, one.Prob);
		Assert.NotEqual(BehaResult.NodeProblem, task.run(null));
	}
}
