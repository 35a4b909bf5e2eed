/// <summary>
/// Runs its children in order and fails at the first Failure; any other result counts as passing.
/// It succeeds only after all children run, and fails when empty.
/// </summary>
public class Sequencer : Task
{
	public Sequencer():base()
	{
		this.name = "Sequencer";
	}

	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		if(children.Count == 0 )
			return BehaResult.Failure;
		
		foreach (Task t in children)
		{
			
			if(t.run(agent) == BehaResult.Failure )
				return BehaResult.Failure;
			
			
		}
		return BehaResult.Success;
	}
}
