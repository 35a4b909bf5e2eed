/// <summary>
/// Runs its children in order and succeeds at the first one that succeeds; it fails if none does or
/// if there are none.
/// </summary>
public class Selector : Task
{
	public Selector () : base()
	{
		this.name = "Selector";
	}

	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{

		base.run (agent);
		if(children.Count == 0 )
			return BehaResult.Failure;
		
		foreach (Task t in children)
		{
			
			if(t.run(agent) == BehaResult.Success )
				return BehaResult.Success;
			
			
		}
		return BehaResult.Failure;
	}
}
