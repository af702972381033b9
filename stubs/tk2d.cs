// A plain stand-in for the 2D Toolkit (tk2d) renderer: it draws nothing and holds only what src/
// reads and sets.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;
	// The sprite collection's names; a sprite's id is its index here.
	public string[] collection = new string[0];

	public int GetSpriteIdByName(string name) { return Array.IndexOf(collection, name); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action<tk2dUIItem> OnClickUIItem;

	// For the host: a click, which fires only while the item is active.
	public bool Click()
	{
		if (!gameObject.activeInHierarchy) return false;
		OnClickUIItem?.Invoke(this);
		return true;
	}
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth, FitHeight }
	public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };
}
