	/// <summary>
	/// Base tree node with children, a name and a visit counter; run counts the visit and fails, so
	/// subclasses call base.run to count theirs. Print renders the tree as "name: (child, child)".
	/// PrintStats also shows visits divided by GameInfo.nbInteration, the number of frames: 30
	/// visits over 60 frames gives 0.5.
	/// </summary>
	public class Task
	{
		public System.Collections.Generic.List<Task> children;
		public string name;

		public int nbVisit;

		public Task()
		{
			children = new System.Collections.Generic.List<Task>();
		}

		public void Count(){
			nbVisit ++;
		}
		virtual public BehaResult run(UnityEngine.MonoBehaviour agent){
			Count ();
			return BehaResult.Failure;
		}

		public void Add(Task c){
			children.Add (c);
		}

		public string PrintStats(){
			string msg = this.name;
			msg += "- " + ( (float) nbVisit / GameInfo.Instance.nbInteration).ToString();
			if(children.Count>0)
			{
				msg += ": (";
				foreach(Task child in children)
				{
					msg += child.PrintStats();
					
					if(child!=children[children.Count-1])
						msg += ", ";
					
				}
				msg += ")";
			}
			return msg;
		}

		public string Print(){
			string msg = this.name;
			if(children.Count>0)
			{
				msg += ": (";
				foreach(Task child in children)
				{
					msg += child.Print();
					
					if(child!=children[children.Count-1])
						msg += ", ";
					
				}
				msg += ")";
			}
			return msg;
		}



	}
