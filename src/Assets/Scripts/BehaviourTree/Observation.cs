/// <summary>
/// HypotheseLinkObservation pairs a hypothesis with P(obs|hyp). HypotheseNode is a decorator that
/// holds its current and starting probability; its Prob property clamps values to 0–1, while the
/// prob field is written unclamped. Observation keeps its links and an observed flag, which
/// subclasses set by overriding check.
/// </summary>
public class HypotheseLinkObservation
{
	public HypotheseNode hyp;
	public float prob;// P(Obs| Hypothese)

	public HypotheseLinkObservation(HypotheseNode hyp, float p){
		this.hyp = hyp;
		this.prob = p;
	}
}


public class HypotheseNode : Decorator
{

	public float prob; //Hypothese courante
	public float origineProb; //Hypothese originelle

	public HypotheseNode (float p)
	{
		this.prob = p;
		this.origineProb = p;
	}

	public float Prob{
			get { return prob; }
			set
			{
				if(value > 1)
					value = 1;
				if(value < 0)
					value = 0;
				prob = value;
			}
	}

}



public class Observation
{

	public bool observed;
	public bool used;
	public System.Collections.Generic.List<HypotheseLinkObservation> hyps = new System.Collections.Generic.List<HypotheseLinkObservation>();
	
	public Observation ()
	{

	}

	virtual public void check(){

	}

	public void addHypothese(HypotheseNode hyp, float p){
		hyps.Add(new HypotheseLinkObservation(hyp, p));
	}
}
