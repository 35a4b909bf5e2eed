/*
 * Chooses which hypothesis child to run by Bayesian updating. Each run lets every observation
 * check itself, and returns NodeProblem if the hypothesis probabilities do not sum to about 1. It
 * then rescales the hypotheses linked to each observation that fired, draws one hypothesis at
 * random by weight, and runs it through Decorator.run.
 */
using System;

public class AdaptiveTask : Decorator
{
	System.Collections.Generic.List<Observation> observations  = new System.Collections.Generic.List<Observation>();
	System.Collections.Generic.List<HypotheseNode> hypotheses =  new System.Collections.Generic.List<HypotheseNode>();

	public AdaptiveTask (System.Collections.Generic.List<Observation> observations, System.Collections.Generic.List<HypotheseNode> Hypothese )
	{
		this.observations = observations;
		this.hypotheses = Hypothese;
	}


	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{


		// fet all the new observation

		foreach (Observation obse in observations) {
			obse.check ();
		}


		// if the prob do not sum to 1, something is wrong
		float verif = 0;
		foreach (HypotheseNode hyp in hypotheses) {
			verif += hyp.Prob;
		}
		// The tolerance is 0.01 either way; when the sum falls outside it, no update happens and
		// no child runs.
		if (verif > 1.01 || verif < 0.99) {
			return BehaResult.NodeProblem;
		}




		// Actually computing the hypothese

		System.Collections.Generic.List<HypotheseNode> hypChanged = new System.Collections.Generic.List<HypotheseNode> ();
		foreach (Observation obse in observations) {
			if (obse.observed == true) {
				float cond = 0;
				foreach (HypotheseLinkObservation hypob in obse.hyps) {
					// cond is P(obs), the sum of P(obs|h)·P(h): links 0.9 and 0.1 on priors 0.5
					// and 0.5 give 0.5.
					cond += hypob.prob * hypob.hyp.prob;
				}


				foreach (HypotheseLinkObservation hypob in obse.hyps) {
					// This is the posterior P(h|obs); with the numbers above it is 0.45/0.5 = 0.9
					// and 0.05/0.5 = 0.1.
					hypob.hyp.prob = (hypob.prob * hypob.hyp.prob) / cond;
					hypChanged.Add (hypob.hyp);
				}

				foreach (HypotheseNode hyp in hypotheses) {
					if (! (hypChanged.Contains(hyp))) {
						// Hypotheses not linked to any observation that fired so far in this run
						// drop to zero, so they cannot be drawn.
						hyp.Prob = 0;
					}
				}
				obse.observed = false;
			}
		}


	
	
		// take a random Node between 0.0 and 1.0 and take what it means.
		float rand = UnityEngine.Random.Range(0, 101)/100.0f;
		float rand2 = 0.0f;
		// Cumulative draw: with probabilities 0.2 and 0.8 and rand 0.5, the first is skipped (0.2)
		// and the second is picked (1.0); if no sum exceeds rand, child keeps its earlier value.
		foreach (HypotheseNode hyp in hypotheses) {
			rand2 += hyp.Prob;
			if (rand < rand2)
			{
				child = hyp;
				break;
			}
		}

			 
		return base.run(agent);
	}
}
