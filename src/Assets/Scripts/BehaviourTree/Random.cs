public class RandomSelector : Task
{
	public RandomSelector () : base()
	{

	}

	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		if(children.Count == 0 )
			return BehaResult.Failure;
		
		BehaResult result = BehaResult.Success;
		
		Task tt = new Task();
		
		
		System.Collections.Generic.List<Task> temp = children;
		temp.Shuffle();
		foreach (Task t in temp)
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
