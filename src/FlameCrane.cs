/*
 * Role subclass whose Init override does nothing beyond calling Role.Init.
 */
using UnityEngine;

public class FlameCrane : Role
{
	public override void Init(int roleId, Transform parent)
	{
		base.Init(roleId, parent);
	}
}
