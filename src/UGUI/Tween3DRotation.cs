/*
 * Rotates its own Transform: OnUpdate blends two Euler-angle triplets by the tween factor into a
 * local rotation, and Begin starts the tween from the current rotation.
 */
using UnityEngine;

namespace UGUI
{
	[AddComponentMenu("UI动画/3D旋转动画")]
	[RequireComponent(typeof(Transform))]
	public class Tween3DRotation : UITweenerBase
	{
		public Vector3 from;
		public Vector3 to;
		private Transform mTrans;
		
		public Transform cachedTransform
		{
		    get
		    {
		        if (mTrans == null) mTrans = GetComponent<Transform>();
		        return mTrans;
		    }
		}
		public Quaternion value
		{
		    get { return cachedTransform.localRotation; }
		    set { cachedTransform.localRotation = value; }
		}

		protected override void OnUpdate(float factor, bool isFinished)
		{
		    // Axes are blended separately before conversion, so going from y=0 to y=350 at factor
		    // 0.5 gives y=175, a long turn rather than a short -10.
		    value = Quaternion.Euler(new Vector3(
                Mathf.Lerp(from.x,to.x,factor),
                Mathf.Lerp(from.y, to.y, factor),
                Mathf.Lerp(from.z, to.z, factor)));
		}

		static public Tween3DRotation Begin(GameObject go, float duration, Vector3 eulerAngles)
		{
			Tween3DRotation comp = UITweenerBase.Begin<Tween3DRotation>(go, duration);
			
			comp.from = comp.value.eulerAngles;
			comp.to = eulerAngles;

			// A zero or negative duration applies factor 1 at once and disables the component.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}
	}
}
