/*
 * A time pickup that handles clicks the same way as the bomb pickup. It plays a one-shot effect,
 * hides its skeleton image and reports itemType. When the effect ends, it releases itself to the
 * pool and destroys an object of the same name taken back out.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class ItemTime : Item {
	public SkeletonGraphic imageSkeleton;
	public SkeletonGraphic effect;
	public override void OnClickItem () {
		base.OnClickItem ();
		if (isClick) {
			return;
		}
		// The base handler runs on every click, but after the first click nothing below runs
		// again.
		isClick = true;

		effect.gameObject.SetActive (true);
		effect.AnimationState.SetAnimation (1, "stand", false).Complete += (TrackEntry trackEntry) => {
			UnitySingleton<ObjectPoolManager>.Instance.Release(gameObject.name, gameObject);
			GameObject _obj = UnitySingleton<ObjectPoolManager>.Instance.Get(gameObject.name);
			_obj.transform.SetParent(null);
			DestroyObject(_obj);
		};
		imageSkeleton.gameObject.SetActive (false);
		if (HandlerOnClickItem != null) {
			HandlerOnClickItem (itemType);
		}
	}

	public override void OnCreate ()
	{
		base.OnCreate ();
		Move ();
	}
}
