// Stand-in for 2D Toolkit (tk2d): buttons, sprites, text meshes and sprite animators, plain, with
// only the members that src/ and the example call. Nothing is drawn; a tap is the host's Click ().
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;
	public event Action OnRelease;

	// The host's tap; it counts only while the item is enabled and its object active.
	public void Click () {
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (OnClick != null) OnClick ();
		if (OnRelease != null) OnRelease ();
	}
}

public class tk2dUIToggleButton : tk2dUIItem {
	public event Action<tk2dUIToggleButton> OnToggle;
	bool isOn;

	public tk2dUIToggleButton () {
		OnClick += delegate { IsOn = !IsOn; };
	}
	public bool IsOn {
		get { return isOn; }
		set {
			if (isOn == value) return;
			isOn = value;
			if (OnToggle != null) OnToggle (this);
		}
	}
}

public class tk2dSpriteDefinition {
	public string name;
}

// Sprite ids index one list of sprite names.
public class tk2dSprite : MonoBehaviour {
	static List<string> names = new List<string> ();
	public int spriteId;
	public Color color = new Color (1, 1, 1, 1);

	public int GetSpriteIdByName (string name) {
		if (!names.Contains (name)) names.Add (name);
		return names.IndexOf (name);
	}
	public void SetSprite (string name) {
		spriteId = GetSpriteIdByName (name);
	}
	public tk2dSpriteDefinition CurrentSprite {
		get { return new tk2dSpriteDefinition { name = names [spriteId] }; }
	}
	// A sprite brings its Renderer, as in Unity.
	internal override void Added () {
		gameObject.AddComponent<Renderer> ();
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public void Commit () { }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string clip;
	public void Play (string name) { clip = name; }
}
