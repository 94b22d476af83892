using System;

namespace JetBrains.Annotations
{
	public enum AssertionConditionType
	{
		IS_TRUE,
		IS_FALSE,
		IS_NULL,
		IS_NOT_NULL
	}

	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Combines all three flags, so its value is 1 | 2 | 4 = 7.
		/// </summary>
		Default = Access | Assign | Instantiated,
		Access = 1,
		Assign = 2,
		Instantiated = 4
	}

	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = Itself,
		Itself = 1,
		Members = 2,
		WithMembers = Itself | Members
	}
}
