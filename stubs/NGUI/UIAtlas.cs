// Stand-in for NGUI's UIAtlas: a named list of sprites with their paddings; no texture behind them.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public float paddingLeft;
		public float paddingRight;
		public float paddingTop;
		public float paddingBottom;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> names = new BetterList<string>();
		foreach (Sprite sprite in spriteList)
		{
			names.Add(sprite.name);
		}
		return names;
	}

	public Sprite GetSprite(string name)
	{
		foreach (Sprite sprite in spriteList)
		{
			if (sprite.name == name)
			{
				return sprite;
			}
		}
		return null;
	}
}
