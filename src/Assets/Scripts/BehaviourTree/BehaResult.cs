/// <summary>
/// Outcome of running a tree node, or a sign its setup is wrong.
/// </summary>
public enum BehaResult
{
	Success,
	Failure,
	NodeProblem
}
