using System;
using resource;

namespace script
{
	/// <summary>
	/// A plan (element of AppData.planData_) whose script works on a comic at its milestones.
	/// </summary>
	public class PlanData
	{
		public string name = string.Empty;
		/** 熟練度: rises as the plan is used; a rise is reported. */
		public int proficiency_;

		public void ExeScript(Comic comic)
		{
			throw new NotImplementedException();
		}
	}
}
