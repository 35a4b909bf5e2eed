/// <summary>
/// Task that counts its visit, then returns its single child's result, or Failure when it has none.
/// </summary>
public class Decorator : Task
{
	public Task child;
	public Decorator ():base()
	{

	}

	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		if (child != null)
		{
			return child.run(agent);
		}
		return BehaResult.Failure;
	}
}
