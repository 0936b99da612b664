/*
 * Shares Texture2D assets loaded from Resources by name, counting how many callers hold each one.
 * A texture is unloaded only when its last holder releases it. Each LoadTexture must be matched by
 * exactly one UnloadTexture with the same name.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureManager 
{
	
	private class TextureEntry
	{
		public int m_nReferenceCount;
		public Texture2D mTexture;
		public TextureEntry()
		{
			m_nReferenceCount = 1;
			mTexture = null;
		}
		
	}
	
	private static Dictionary<string,TextureEntry> textureDictionary = new Dictionary<string, TextureEntry>();

	private static Texture2D LoadInternal(string sName)
	{
		Texture2D tex = (Texture2D)Resources.Load(sName);
		
		// A failed load is still cached with a null texture and a count of 1. Later loads of that
		// name return null without trying again.
		if(tex == null)
		{	
			Debug.LogError("Coudlnt load texture " + sName);
		}
		
		return tex;
		
	}
	
	public static Texture2D LoadTexture(string sName)
	{
		TextureEntry Entry = null;
		
		
		if(textureDictionary.ContainsKey(sName))
		{
			textureDictionary[sName].m_nReferenceCount++;
			Entry = textureDictionary[sName];
		}
		else
		{
			Entry = new TextureEntry();
			Entry.mTexture = LoadInternal(sName);
			textureDictionary.Add(sName, Entry);
		}
		
		return Entry.mTexture;	
	}
	
	public static void UnloadTexture(string sName)
	{
		if(textureDictionary.ContainsKey(sName))
		{
			textureDictionary[sName].m_nReferenceCount--;
			
			// When the count reaches zero, the asset is unloaded and the entry is dropped.
			// Unloading a name that is not cached does nothing.
			if(textureDictionary[sName].m_nReferenceCount == 0)
			{
				Resources.UnloadAsset(textureDictionary[sName].mTexture);
				textureDictionary.Remove(sName);
			}
		}
	}	
}
