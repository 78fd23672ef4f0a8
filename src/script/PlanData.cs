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

		public void ExeScript(Comic comic)
		{
			throw new NotImplementedException();
		}
	}
}
