/// <summary>
/// Shuffles its children in place on every run, then succeeds at the first child that succeeds; it
/// fails when empty or when all children fail. RandomSequence holds no logic.
/// </summary>
public class RandomSelector : Task
{
	public RandomSelector () : base()
	{

	}

	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		if(children.Count == 0 )
			return BehaResult.Failure;
		
		children.Shuffle();
		foreach (Task t in children)
		{
			
			if(t.run(agent) == BehaResult.Success )
				return BehaResult.Success;
			
			
		}
		return BehaResult.Failure;
		
	}
}

public class RandomSequence
{
	public RandomSequence ()
	{
	}
}
