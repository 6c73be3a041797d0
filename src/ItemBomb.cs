/*
 * A bomb pickup that reacts to its first click. It plays a one-shot effect, hides its image and
 * reports itemType through HandlerOnClickItem. When the effect ends, it releases itself to the
 * object pool, then takes an object of the same name back out, detaches it and destroys it.
 * OnCreate starts its movement.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class ItemBomb : Item {
	public Image image;
	public SkeletonGraphic effect;
	public override void OnClickItem () {
		base.OnClickItem ();
		if (isClick) {
			return;
		}
		isClick = true;

		effect.gameObject.SetActive (true);
		effect.AnimationState.SetAnimation (1, "stand", false).Complete += (TrackEntry trackEntry) => {
			UnitySingleton<ObjectPoolManager>.Instance.Release(gameObject.name, gameObject);
			GameObject _obj = UnitySingleton<ObjectPoolManager>.Instance.Get(gameObject.name);
			_obj.transform.SetParent(null);
			DestroyObject(_obj);
		};
		image.gameObject.SetActive (false);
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
