/*
 * Role subclass whose Init override only passes its arguments on to Role.Init.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class FeiFei : Role
{
	public override void Init(int roleId, Transform parent)
	{
		base.Init(roleId, parent);
	}
}
