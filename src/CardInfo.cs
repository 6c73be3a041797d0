/*
 * Pairs an integer tag with a sprite as a plain data holder.
 */
using UnityEngine;

public class CardInfo  {
	public int tag;
	public Sprite sprite;
}
