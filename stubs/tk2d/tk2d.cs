// Stand-in for the 2D toolkit's components: they hold the state the scripts set and read, and
// draw nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dSpriteAnimator : MonoBehaviour {
	/// The frame shown.
	public int frame;
	public void SetFrame(int currFrame) { frame = currFrame; }
	public void Stop() { }
}

public class tk2dSpriteFromTexture : MonoBehaviour {
	public Texture texture;
}

public class tk2dCamera : MonoBehaviour {
	public bool forceResolutionInEditor;
}

public class tk2dUIProgressBar : MonoBehaviour {
	public float Value;
}

public class tk2dUIToggleControl : MonoBehaviour {
	public bool IsOn;
}

/// Setting SelectedIndex sends the group's change message (named in its prefab) to the object the
/// prefab names, with the group as argument, as the real one does.
public class tk2dUIToggleButtonGroup : MonoBehaviour {
	public string SendMessageOnChangeMethodName = "";
	int selected = -1;
	public int SelectedIndex {
		get { return selected; }
		set {
			if (selected == value) return;
			selected = value;
			if (!string.IsNullOrEmpty(SendMessageOnChangeMethodName)) gameObject.SendMessage(SendMessageOnChangeMethodName, this);
		}
	}
}

public class tk2dUIScrollableArea : MonoBehaviour {
	public float ContentLength;
}

public static class tk2dUITime {
	public static float deltaTime { get { return Time.deltaTime; } }
}

namespace tk2dRuntime.TileMap {
	class TileMapNamespace { }
}
